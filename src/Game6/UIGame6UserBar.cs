using UnityEngine;
using UnityEngine.UI;

namespace Game6
{
    /// <summary>
    /// The seven-poker player's buttons. The table decides which are shown for each state; a
    /// press goes to the table (UIGame6Root), which sends it to the server. Only the seated player
    /// acts: for a watcher or an empty seat the bar stays hidden.
    /// Bets go out as sub-command 4 with the bet type: START_BET_TYPE opens a round (refused while
    /// the table chips are below the blind), BET_BET_TYPE and FOLD_BET_TYPE answer a dealt hand.
    /// </summary>
    public class UIGame6UserBar : MonoBehaviour
    {
        public const int START_BET_TYPE = 1;
        public const int BET_BET_TYPE = 2;
        public const int FOLD_BET_TYPE = 3;

        /// <summary>ShowCoinButton's stage between rounds, the only one that lets chips out.</summary>
        public const int STAGE_WAIT_START = 1;

        [SerializeField]
        private GameObject mButtonsRoot;
        [SerializeField]
        private Button mStartButton;
        [SerializeField]
        private Button mBetButton;
        [SerializeField]
        private Button mFoldButton;
        [SerializeField]
        private Button mSaveButton;
        [SerializeField]
        private Button mFulButton;
        [SerializeField]
        private Button mCallInButton;
        [SerializeField]
        private Button mCallOutButton;
        [SerializeField]
        private Button mRefreshButton;
        /// <summary>The hint under the buttons ("press start", "place your bet").</summary>
        [SerializeField]
        private Text mInfoText;

        private UIGame6Root.CommonLocKeys mState = UIGame6Root.CommonLocKeys.NoPlayer;
        private int mCoinStage = STAGE_WAIT_START;

        void Awake()
        {
            Hook(mStartButton, OnStartButton);
            Hook(mBetButton, OnBetButton);
            Hook(mFoldButton, OnFoldButton);
            Hook(mSaveButton, OnSaveButton);
            Hook(mFulButton, OnFulButton);
            Hook(mCallInButton, OnCallInButton);
            Hook(mCallOutButton, OnCallOutButton);
            Hook(mRefreshButton, OnRefreshButton);
        }

        /// <summary>
        /// Sets who sits here: the bar shows only for the player. With resetAll the round's
        /// buttons (start, bet, fold, save, FUL) are hidden until the table shows them.
        /// </summary>
        public void Init(UIGame6Root.CommonLocKeys state, bool resetAll)
        {
            mState = state;
            if (mButtonsRoot != null)
            {
                mButtonsRoot.SetActive(state == UIGame6Root.CommonLocKeys.Player);
            }
            if (resetAll)
            {
                ShowBetFoldButton(false, false, false, false);
                ShowFulButton(false);
            }
        }

        /// <summary>
        /// The chips buttons. Call in is locked by lockCallIn; call out works only between rounds
        /// (stage STAGE_WAIT_START), as chips in play cannot go out: pressed at another stage it
        /// only says so. The hint says to press start between rounds, or to bet when showBetInfo
        /// is set.
        /// </summary>
        public void ShowCoinButton(bool lockCallIn, bool showBetInfo, int stage)
        {
            mCoinStage = stage;
            mCallInButton.interactable = !lockCallIn;
            if (mInfoText == null)
            {
                return;
            }
            if (stage == STAGE_WAIT_START)
            {
                mInfoText.gameObject.SetActive(true);
                mInfoText.text = LMMonoSingleton<LocManager>.GetInstance().GetText(Game6TextKey.KEY_GAME6_INFO_START);
            }
            else if (showBetInfo)
            {
                mInfoText.gameObject.SetActive(true);
                mInfoText.text = LMMonoSingleton<LocManager>.GetInstance().GetText(Game6TextKey.KEY_GAME6_INFO_BET);
            }
            else
            {
                mInfoText.gameObject.SetActive(false);
            }
        }

        public void ShowBetFoldButton(bool showStart, bool showBet, bool showFold, bool showSave)
        {
            mStartButton.gameObject.SetActive(showStart);
            mBetButton.gameObject.SetActive(showBet);
            mFoldButton.gameObject.SetActive(showFold);
            mSaveButton.gameObject.SetActive(showSave);
        }

        /// <summary>Bet and fold while the deal goes on.</summary>
        public void ShowBetFoldButtonAfterSendCard()
        {
            ShowBFButton();
        }

        public void ShowBFButton()
        {
            mBetButton.gameObject.SetActive(true);
            mFoldButton.gameObject.SetActive(true);
        }

        /// <summary>Hidden once a bet has gone out, so a press cannot be sent twice.</summary>
        public void HideBFButton()
        {
            mStartButton.gameObject.SetActive(false);
            mBetButton.gameObject.SetActive(false);
            mFoldButton.gameObject.SetActive(false);
        }

        public void ShowFulButton(bool show)
        {
            mFulButton.gameObject.SetActive(show);
        }

        /// <summary>A win may be saved (taken) instead of played on.</summary>
        public void ShowSaveButton()
        {
            mSaveButton.gameObject.SetActive(mState == UIGame6Root.CommonLocKeys.Player);
        }

        /// <summary>A new round has begun: the start and save buttons go.</summary>
        public void SetGameStart()
        {
            mStartButton.gameObject.SetActive(false);
            mSaveButton.gameObject.SetActive(false);
        }

        /// <summary>A press acts only for the seated player, while the table is up.</summary>
        private void Hook(Button button, UnityEngine.Events.UnityAction onPress)
        {
            button.onClick.AddListener(() =>
            {
                if (mState == UIGame6Root.CommonLocKeys.Player && UIGame6Root.GetInstance() != null)
                {
                    onPress();
                }
            });
        }

        private void PlayClick(SoundKeys key)
        {
            LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(key));
        }

        private void OnStartButton()
        {
            PlayClick(SoundKeys.SevenPoker_GAME_START);
            if (!UIGame6Root.GetInstance().TrySendBetAmount(START_BET_TYPE))
            {
                UIGame6Root.GetInstance().ShowTipsPage(LMMonoSingleton<LocManager>.GetInstance().GetText(Game6TextKey.KEY_GAME6_INFO_NOCHIPS));
            }
        }

        private void OnBetButton()
        {
            PlayClick(SoundKeys.SevenPoker_GAME_BET);
            UIGame6Root.GetInstance().TrySendBetType(BET_BET_TYPE);
        }

        private void OnFoldButton()
        {
            PlayClick(SoundKeys.SevenPoker_GAME_FOLD);
            UIGame6Root.GetInstance().TrySendBetType(FOLD_BET_TYPE);
        }

        private void OnSaveButton()
        {
            PlayClick(SoundKeys.SevenPoker_CLICK);
            mSaveButton.gameObject.SetActive(false);
            UIGame6Root.GetInstance().SendSaveAction();
        }

        private void OnFulButton()
        {
            PlayClick(SoundKeys.SevenPoker_CLICK);
            UIGame6Root.GetInstance().RequestFulEditor();
        }

        /// <summary>Call in: wallet coins become table chips.</summary>
        private void OnCallInButton()
        {
            PlayClick(SoundKeys.SevenPoker_CHIPS_MOVETO_TABLE);
            UIGame6Root.GetInstance().RouteCallChoice(1);
        }

        /// <summary>
        /// Call out: table chips go back to the wallet, only between rounds and only when there
        /// are chips; otherwise a tip says why not.
        /// </summary>
        private void OnCallOutButton()
        {
            UIGame6Root root = UIGame6Root.GetInstance();
            if (mCoinStage != STAGE_WAIT_START)
            {
                root.ShowTipsPage(LMMonoSingleton<LocManager>.GetInstance().GetText(Game6TextKey.KEY_GAME6_INFO_CANNT_OUT_GAMING));
                return;
            }
            if (root.GetTotalJetton() <= 0)
            {
                root.ShowTipsPage(LMMonoSingleton<LocManager>.GetInstance().GetText(Game6TextKey.KEY_GAME6_INFO_CANNT_OUT_CHIPS));
                return;
            }
            PlayClick(SoundKeys.SevenPoker_CHIPS_REDEEM);
            root.RouteCallChoice(2);
        }

        private void OnRefreshButton()
        {
            PlayClick(SoundKeys.SevenPoker_CLICK);
            UIGame6Root.GetInstance().RequestBalanceRefresh();
        }
    }
}
