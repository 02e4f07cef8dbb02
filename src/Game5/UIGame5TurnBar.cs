using DG.Tweening;
using DominoProto;
using UnityEngine;

namespace Game5
{
    /// <summary>
    /// The action bar of the local seat's turn. Its items are, by index: 0 bet, 1 check, 2 call,
    /// 3 fold, 4 all in, 5 raise; an item's object name says what it sends ("CheckButton",
    /// "CallButton", "FoldButton", "AllInButton", "BetButton", "RaiseButton"). The bar is visible
    /// at local Y 0 and hidden at -110. When it slides in, the player's pre-selection (the root's
    /// pre-select index, 1 to 6) is played.
    /// </summary>
    public class UIGame5TurnBar : MonoBehaviour
    {
        [SerializeField] private RectTransform mTurnRoot;
        [SerializeField] private UIGame5TurnBarItem[] mTurnOperTapArray;

        private SC_SUBS_NOTICE_BET mNoticeBet;
        private long mTurnBet;
        private long mMyJetton;
        private Tween mMoveTween;
        private bool mHiding;

        private void Start()
        {
            PointGame.UGUIHelper.AddClickListeners(mTurnOperTapArray, index => OnItemClick(mTurnOperTapArray[index]));
        }

        /// <summary>The turn came: the actions the notice allows slide in.</summary>
        public void ShowPanel(SC_SUBS_NOTICE_BET notice, long turnBet, long myJetton)
        {
            mNoticeBet = notice;
            mTurnBet = turnBet;
            mMyJetton = myJetton;
            bool canCheck = notice.bShowCheck;
            long call = notice.callValue;
            long allIn = notice.iAllInVal;
            SetItem(0, notice.bShowBet, 0);
            SetItem(1, canCheck, 0);
            SetItem(2, !canCheck && call > 0 && !(allIn > 0 && call == 0), call);
            SetItem(3, true, 0);
            SetItem(4, allIn > 0, allIn);
            SetItem(5, !notice.bShowBet && allIn == 0, 0);
            // Whoever cannot put in more than the call can only call or fold.
            if (notice.iAllInMost - notice.iTurnJetton <= notice.callValue)
            {
                SetItem(0, false, 0);
                SetItem(4, false, 0);
                SetItem(5, false, 0);
            }
            Move(0f, PlayPreSelection);
        }

        /// <summary>Another seat's turn, or the action was sent: the bar slides out.</summary>
        public void HidePanel()
        {
            Move(-110f, null);
        }

        /// <summary>Entering the room: the bar is hidden at once.</summary>
        public void ResetPanel()
        {
            if (mMoveTween != null)
            {
                mMoveTween.Kill();
                mMoveTween = null;
            }
            if (mTurnRoot != null)
            {
                mTurnRoot.localPosition = new Vector3(mTurnRoot.localPosition.x, -110f, mTurnRoot.localPosition.z);
            }
        }

        /// <summary>A new hand or its result: no turn is open.</summary>
        public void SetInvalidCount()
        {
            mNoticeBet = null;
            ResetPanel();
        }

        /// <summary>The pre-selection, read and cleared, is played once the bar is in.</summary>
        private void PlayPreSelection()
        {
            UIGame5Root root = UIGame5Root.GetInstance();
            if (root == null || mNoticeBet == null)
            {
                return;
            }
            int pick = root.GetPreSelectIndex();
            root.SetPreSelectIndex(0);
            long call = mNoticeBet.callValue;
            long allIn = mNoticeBet.iAllInVal;
            switch (pick)
            {
                case 1: Act(3); break;
                case 2: Act(IsShown(1) ? 1 : 3); break;
                case 3: if (IsShown(1)) Act(1); break;
                case 4: Act(allIn > 0 ? 4 : call > 0 ? 2 : 1); break;
                case 5: if (call > 0) Act(2); break;
                case 6: if (allIn > 0) Act(4); else if (call > 0) Act(2); break;
            }
        }

        private bool IsShown(int index)
        {
            return index < mTurnOperTapArray.Length && mTurnOperTapArray[index].gameObject.activeSelf;
        }

        private void Act(int index)
        {
            if (index < mTurnOperTapArray.Length)
            {
                OnItemClick(mTurnOperTapArray[index]);
            }
        }

        private void OnItemClick(UIGame5TurnBarItem item)
        {
            // A tap while the bar slides out after an action is ignored, so the action is sent once.
            if (mNoticeBet == null || (mHiding && mMoveTween != null))
            {
                return;
            }
            item.PlayQuanAnimation();
            SC_SUBS_NOTICE_BET notice = mNoticeBet;
            string name = item.gameObject.name;
            HidePanel();
            LobbyManager lobby = LMMonoSingleton<LobbyManager>.GetInstance();
            switch (name)
            {
                case "CheckButton": lobby.SendDominoBet((int)UIGame5Root.BUTTON_OPERATE_TYPE.Check, 0); break;
                case "CallButton": lobby.SendDominoBet((int)UIGame5Root.BUTTON_OPERATE_TYPE.Call, notice.callValue); break;
                case "FoldButton": lobby.SendDominoBet((int)UIGame5Root.BUTTON_OPERATE_TYPE.Fold, 0); break;
                case "AllInButton": lobby.SendDominoBet(3, 0); break;
                case "BetButton":
                case "RaiseButton":
                    OpenConfirmPage(name, notice);
                    break;
            }
        }

        /// <summary>Bet and raise choose their amount on the confirm page (sub 11 opens the raise).</summary>
        private void OpenConfirmPage(string buttonName, SC_SUBS_NOTICE_BET notice)
        {
            GameObject page = PageManager.OpenPage(PageManager.Game5ConfirmPagePrefab, false);
            if (page == null)
            {
                return;
            }
            UIGame5ConfirmPage confirm = page.GetComponent<UIGame5ConfirmPage>();
            if (confirm != null)
            {
                confirm.ApplyBetNotice(buttonName, notice);
            }
            UIGame5Root root = UIGame5Root.GetInstance();
            PageManager.SendGameCommandAlt(CommandCodes.CMD_GAME_MESSAGE, root != null ? root.mGameID : "5", 11, JsonUtility.ToJson(new CS_SUBS_OPEN_RAISE()));
        }

        private void SetItem(int index, bool shown, long value)
        {
            if (mTurnOperTapArray == null || index >= mTurnOperTapArray.Length)
            {
                return;
            }
            mTurnOperTapArray[index].gameObject.SetActive(shown);
            if (shown && value > 0)
            {
                mTurnOperTapArray[index].SetValueText(value);
            }
        }

        private void Move(float y, TweenCallback onDone)
        {
            mHiding = y < 0f;
            if (mTurnRoot == null)
            {
                if (onDone != null)
                {
                    onDone();
                }
                return;
            }
            if (mMoveTween != null)
            {
                mMoveTween.Kill();
            }
            mMoveTween = mTurnRoot.DOLocalMoveY(y, 0.4f).SetDelay(0.1f).SetEase(Ease.OutQuad).OnComplete(() =>
            {
                mMoveTween = null;
                if (onDone != null)
                {
                    onDone();
                }
            });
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
