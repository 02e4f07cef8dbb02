using DG.Tweening;
using DominoProto;
using UnityEngine;
using UnityEngine.UI;

namespace Game5
{
    /// <summary>
    /// The pre-selection bar shown to a seated player while another seat acts: the pick made here
    /// is the root's pre-select index (item i is pick i + 1: 1 fold, 2 check or fold, 3 check,
    /// 4 call any, 5 call, 6 call any or all in), which UIGame5TurnBar plays when the turn comes.
    /// Visible at local Y 0, hidden at -110.
    /// </summary>
    public class UIGame5UserBar : MonoBehaviour
    {
        [SerializeField] private RectTransform mBarRoot;
        [SerializeField] private UIGame5UserBarItem[] mItems;

        /// <summary>The picks each bar mode offers (see EditerSetMaxChip).</summary>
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
                ClearPick();
            }
            mMode = Mathf.Clamp(mode, 0, ModeItems.Length - 1);
            for (int i = 0; mItems != null && i < mItems.Length; i++)
            {
                mItems[i].gameObject.SetActive(System.Array.IndexOf(ModeItems[mMode], i + 1) >= 0);
            }
            Move(0f);
        }

        /// <summary>The server's pre-selection: the bar is shown with the current picks.</summary>
        public void ShowPreSelection(SC_SUBS_PRE_SELECTION preSelection)
        {
            EditerSetMaxChip(mMode);
        }

        /// <summary>The turn came: the bar slides out; the pick is kept for the turn bar.</summary>
        public void HidePanel()
        {
            DeselectItems();
            Move(-110f);
        }

        /// <summary>A seat stood up or a hand ended: the bar slides out until its state is set again.</summary>
        public void DisplayUserBarInfo()
        {
            HidePanel();
        }

        /// <summary>Someone raised: a pick made before no longer holds.</summary>
        public void OnRaise()
        {
            ClearPick();
        }

        /// <summary>A new hand or its result: no pick, and the bar is out of sight.</summary>
        public void SetInvalidCount()
        {
            ClearPick();
            Move(-110f);
        }

        /// <summary>Entering the room: the bar is hidden at once and holds no pick.</summary>
        public void ResetPanel()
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
                mItems[pick - 1].PlayUiAnimation();
                SetPick(pick);
            }
        }

        private void DeselectItems()
        {
            for (int i = 0; mItems != null && i < mItems.Length; i++)
            {
                mItems[i].Deselect();
            }
        }

        private void ClearPick()
        {
            DeselectItems();
            SetPick(0);
        }

        private static void SetPick(int pick)
        {
            if (UIGame5Root.GetInstance() != null)
            {
                UIGame5Root.GetInstance().SetPreSelectIndex(pick);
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
