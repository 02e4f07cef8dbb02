using System;
using System.Collections;
using DG.Tweening;
using Poker7Proto;
using UnityEngine;
using UnityEngine.UI;

namespace Game6
{
    /// <summary>
    /// The seven-poker table's money panel: the wallet (cash), the chips on the table (credit),
    /// the bets of the round, the FUL value, the four jackpots, the pay table and the win display.
    /// The pay table rows are numbered 10 - cardType, so row 0 is the royal flush and rows 0 to 3
    /// are also the four jackpot hands (enJoppyType).
    /// Wins are first shown (the Set*Win calls while the result plays) and then counted into the
    /// credit by the End*Win calls of the win sequence, each returning how long its count takes.
    /// </summary>
    public class UIGame6Chips : MonoBehaviour
    {
        /// <summary>The jackpot hands; a value is the pay table row (10 - cardType).</summary>
        public enum enJoppyType
        {
            RoyalFlush = 0,
            FiveOfKind = 1,
            StraightFlush = 2,
            FourOfKind = 3,
        }

        [SerializeField]
        private GameObject mCashRoot;
        [SerializeField]
        private Text mCashText;
        [SerializeField]
        private Text mCreditText;
        /// <summary>The cash-to-chips rate of the room.</summary>
        [SerializeField]
        private Text mBetValueText;
        [SerializeField]
        private Text mFulText;
        /// <summary>The bets of the round, one per bet made.</summary>
        [SerializeField]
        private Text[] mBetTexts;
        /// <summary>Per enJoppyType: the jackpot's value and its light.</summary>
        [SerializeField]
        private Text[] mJappyTexts;
        [SerializeField]
        private GameObject[] mJappyLights;
        /// <summary>Per pay table row (10 - cardType): the prize.</summary>
        [SerializeField]
        private Text[] mPrizeTexts;
        [SerializeField]
        private Text mShadowBonusText;
        [SerializeField]
        private GameObject mWinRoot;
        [SerializeField]
        private Text mWinText;
        [SerializeField]
        private Color mPrizeColor = Color.white;
        [SerializeField]
        private Color mPrizeWinColor = Color.red;

        private long mCash;
        private long mCredit;
        private long mShownCredit;
        private long mShownWin;
        private int[] mPrizes = new int[0];
        private Tween mCashTween;
        private Tween mCreditTween;
        private Tween mWinTween;
        private Coroutine mJappyCor;

        /// <summary>
        /// Clears the win display, the marked pay table rows and the jackpot lights; with
        /// clearBets also the bets of the round.
        /// </summary>
        public void Init(bool clearBets)
        {
            StopJappy();
            KillTween(ref mWinTween);
            mShownWin = 0;
            SetActive(mWinRoot, false);
            SetChipsPrize(mPrizes);
            LightJappy(-1);
            if (clearBets)
            {
                ShowBets(null);
            }
        }

        public void ShowCash()
        {
            SetActive(mCashRoot, true);
        }

        public void HideCash()
        {
            SetActive(mCashRoot, false);
        }

        /// <summary>The wallet; with animate it counts from the old value.</summary>
        public void SetCash(long cash, bool animate)
        {
            long from = mCash;
            mCash = cash;
            if (mCashText == null)
            {
                return;
            }
            KillTween(ref mCashTween);
            if (!animate)
            {
                mCashText.text = CoinFormatter.MoneyMinus(cash);
                return;
            }
            long shown = from;
            mCashTween = DOTween.To(() => shown, x => { shown = x; mCashText.text = CoinFormatter.MoneyMinus(x); }, cash, UIGame6Config.TWEEN_COUNT_JUMP_TIME);
        }

        /// <summary>
        /// Fills the panel from a table status: jackpots, credit, bets, FUL and the wallet (the
        /// account's coin when the status carries none, 0).
        /// </summary>
        public void SetChipsInfo(SC_SUBS_GAME_STATUS status)
        {
            if (status == null)
            {
                return;
            }
            SetJappyValue(status.mWinGet);
            SetFulShow(status.fullSet);
            if (status.nowPlayer != null)
            {
                SetTFCrditValue(status.nowPlayer.totalJetton, false, true, false, 0f, -1f, false);
                SetChipsCount(status.gameStatus, false, status.nowPlayer.betLists);
                SetCash(status.nowPlayer.allPacketJetton != 0 ? status.nowPlayer.allPacketJetton : LMMonoSingleton<LoginManager>.GetInstance().mAccountBaseInfo.coin, false);
            }
        }

        /// <summary>
        /// The bets of the round. While the table waits for a start there are none, whatever the
        /// list holds.
        /// </summary>
        public void SetChipsCount(Poker7GameStatus state, bool animate, int[] betLists)
        {
            if (state == Poker7GameStatus.enGameState_waitStart_0)
            {
                ShowBets(null);
                return;
            }
            ShowBets(betLists);
            if (animate)
            {
                LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(SoundKeys.SevenPoker_CHIPS_MOVETO_TABLE));
            }
        }

        /// <summary>The pay table's prizes, row by row, unmarked.</summary>
        public void SetChipsPrize(int[] prizes)
        {
            mPrizes = prizes != null ? (int[])prizes.Clone() : new int[0];
            for (int i = 0; i < mPrizeTexts.Length; i++)
            {
                mPrizeTexts[i].text = i < mPrizes.Length ? mPrizes[i].ToString() : string.Empty;
                mPrizeTexts[i].color = mPrizeColor;
            }
        }

        public void SetTFBetValue(string value)
        {
            if (mBetValueText != null)
            {
                mBetValueText.text = value;
            }
        }

        /// <summary>
        /// The chips on the table. With isTween the text counts from what it shows to the value,
        /// after delay seconds, over tweenTime seconds (a negative time takes
        /// TWEEN_COUNT_JUMP_TIME). isShow shows or hides the text, isRed draws it in the win
        /// colour, playSound plays the chips sound.
        /// </summary>
        public void SetTFCrditValue(long value, bool isTween, bool isShow, bool isRed, float delay, float tweenTime, bool playSound)
        {
            mCredit = value;
            if (mCreditText == null)
            {
                return;
            }
            mCreditText.gameObject.SetActive(isShow);
            mCreditText.color = isRed ? mPrizeWinColor : mPrizeColor;
            if (playSound)
            {
                LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(SoundKeys.SevenPoker_CHIPS_FLY));
            }
            KillTween(ref mCreditTween);
            if (!isTween)
            {
                mShownCredit = value;
                mCreditText.text = CoinFormatter.MoneyMinus(value);
                return;
            }
            mCreditTween = DOTween.To(() => mShownCredit, x => { mShownCredit = x; mCreditText.text = CoinFormatter.MoneyMinus(x); }, value, tweenTime < 0f ? UIGame6Config.TWEEN_COUNT_JUMP_TIME : tweenTime).SetDelay(delay);
        }

        public void SetFulShow(int value)
        {
            if (mFulText != null)
            {
                mFulText.text = value.ToString();
            }
        }

        /// <summary>The four jackpots' values, in enJoppyType order.</summary>
        public void SetJappyValue(int[] values)
        {
            for (int i = 0; i < mJappyTexts.Length; i++)
            {
                mJappyTexts[i].text = values != null && i < values.Length ? CoinFormatter.MoneyMinus(values[i]) : string.Empty;
            }
        }

        /// <summary>Lights the jackpot of the given row (10 - cardType); other rows light none.</summary>
        public void SetJappyValue(int row)
        {
            LightJappy(row);
        }

        /// <summary>The shadow bonus; 0 or less hides it.</summary>
        public void SetShadowBonusValue(long value)
        {
            if (mShadowBonusText == null)
            {
                return;
            }
            mShadowBonusText.gameObject.SetActive(value > 0);
            mShadowBonusText.text = value > 0 ? CoinFormatter.MoneyMinus(value) : string.Empty;
        }

        /// <summary>Marks a pay table row (10 - cardType) with the amount it won.</summary>
        public void SetValueRed(int row, long value)
        {
            if (row < 0 || row >= mPrizeTexts.Length)
            {
                return;
            }
            mPrizeTexts[row].text = CoinFormatter.MoneyMinus(value);
            mPrizeTexts[row].color = mPrizeWinColor;
        }

        /// <summary>A pure (murni) win: its amount on its hand's row and in the win display.</summary>
        public void SetMurinWin(long murniWin, int cardType, long winChips)
        {
            SetValueRed(10 - cardType, murniWin);
            ShowWin(murniWin + winChips);
        }

        /// <summary>A plain win of the hand cardType.</summary>
        public void SetOnlyWin(long value, int cardType)
        {
            SetValueRed(10 - cardType, value);
            ShowWin(value);
        }

        public void SetFullWin(long value)
        {
            ShowWin(value);
        }

        public void SetShadowWin(long value)
        {
            SetShadowBonusValue(value);
            ShowWin(value);
        }

        /// <summary>
        /// The jackpot run: the lights go round from the start hand and stop on the end hand, then
        /// the amount is shown and onDone runs.
        /// </summary>
        public void PlayJappyBonus(enJoppyType startType, enJoppyType endType, long value, Action onDone)
        {
            StopJappy();
            mJappyCor = StartCoroutine(RunJappy(startType, endType, value, onDone));
        }

        /// <summary>The jackpot part of the win sequence; returns its length in seconds.</summary>
        public float EndJappyWin(enJoppyType startType, enJoppyType endType, long value)
        {
            PlayJappyBonus(startType, endType, value, () => CountWinIntoCredit(value));
            return UIGame6Config.TWEEN_JAPPY_TIME_ALL;
        }

        public float EndFullWIn(long value)
        {
            return CountWinIntoCredit(value);
        }

        public float EndMurinWin(long murniWin, int cardType, long winChips)
        {
            SetValueRed(10 - cardType, murniWin);
            return CountWinIntoCredit(murniWin);
        }

        public float EndShadowWin(long value)
        {
            SetShadowBonusValue(value);
            return CountWinIntoCredit(value);
        }

        public float EndOnlyWin(long value, int cardType)
        {
            SetValueRed(10 - cardType, value);
            return CountWinIntoCredit(value);
        }

        /// <summary>
        /// Shows the win and counts it over into the credit; returns the seconds until the count
        /// has ended and stood for TWEEN_PLAY_TIME.
        /// </summary>
        private float CountWinIntoCredit(long win)
        {
            float time = UIGame6Config.TWEEN_COUNT_JUMP_TIME * UIGame6Config.TWEEN_JAPPY_COUNT;
            ShowWin(win);
            LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(SoundKeys.SevenPoker_CHIPS_REDEEM));
            KillTween(ref mWinTween);
            if (mWinText != null)
            {
                mWinTween = DOTween.To(() => mShownWin, x => { mShownWin = x; mWinText.text = CoinFormatter.MoneyMinus(x); }, 0L, time);
            }
            SetTFCrditValue(mCredit + win, true, true, false, 0f, time, false);
            return time + UIGame6Config.TWEEN_PLAY_TIME;
        }

        private void ShowWin(long value)
        {
            KillTween(ref mWinTween);
            mShownWin = value;
            SetActive(mWinRoot, true);
            if (mWinText != null)
            {
                mWinText.text = CoinFormatter.MoneyMinus(value);
            }
        }

        private IEnumerator RunJappy(enJoppyType startType, enJoppyType endType, long value, Action onDone)
        {
            int count = Math.Max(mJappyLights.Length, 1);
            int steps = (int)UIGame6Config.TWEEN_JAPPY_COUNT * count + ((int)endType - (int)startType + count) % count;
            LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(SoundKeys.SevenPoker_JIPPY_LOOP));
            for (int i = 0; i <= steps; i++)
            {
                LightJappy(((int)startType + i) % count);
                yield return new WaitForSeconds(UIGame6Config.TWEEN_FLASHING_TIME_IMG);
            }
            LightJappy((int)endType);
            LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(SoundKeys.SevenPoker_JIPPY_WIN));
            ShowWin(value);
            mJappyCor = null;
            if (onDone != null)
            {
                onDone();
            }
        }

        private void StopJappy()
        {
            if (mJappyCor != null)
            {
                StopCoroutine(mJappyCor);
                mJappyCor = null;
            }
        }

        private void LightJappy(int row)
        {
            for (int i = 0; i < mJappyLights.Length; i++)
            {
                SetActive(mJappyLights[i], i == row);
            }
        }

        private void ShowBets(int[] bets)
        {
            for (int i = 0; i < mBetTexts.Length; i++)
            {
                bool has = bets != null && i < bets.Length && bets[i] > 0;
                mBetTexts[i].text = has ? CoinFormatter.MoneyMinus(bets[i]) : string.Empty;
            }
        }

        private static void KillTween(ref Tween t)
        {
            if (t != null)
            {
                t.Kill(false);
                t = null;
            }
        }

        private static void SetActive(GameObject go, bool active)
        {
            if (go != null)
            {
                go.SetActive(active);
            }
        }

        private void OnDestroy()
        {
            KillTween(ref mCreditTween);
            KillTween(ref mWinTween);
        }
    }
}
