/*
 * Runs a Unity betting-round info panel where most labels come in H and V copies that the setters
 * fill together, and Update drives a countdown that ticks once per real-time second. The phase
 * methods (waiting or start countdown, stop, dealing, result) switch which countdown labels and
 * backgrounds are visible and set CurTimeCount, IsCount and IsRecetCount. Update reads those
 * fields to tick the count down, play tick sounds in the last seconds and shade the background by
 * time left. When the count drops below zero, Update calls UIGame13Root.Instance().OnNoMoreBet().
 * Number labels can be tweened with DOTween from the value they currently show, and each tween is
 * kept in TweenerLst so StopTweens or KillTweens can kill it.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using ClientProto;

namespace Game13
{
    /// <summary>
    /// The serialized fields are assigned in the Unity inspector. Most setters null-check their
    /// labels, but the countdown labels, the backgrounds, mTitleText and mWinLoseText are used
    /// without a check, so a missing reference there throws.
    /// </summary>
    public class UIGame13TextInfo : MonoBehaviour
    {
        [SerializeField]
        private Text mTitleText;
        [SerializeField]
        private Text mPlayerInfoTextH;//玩家信息(H)
        [SerializeField]
        private Text mPlayerInfoTextV;//玩家信息(V)
        [SerializeField]
        private Text mPlayerNumbTextH;//玩家数据(H)
        [SerializeField]
        private Text mPlayerNumbTextV;//玩家数据(V)
        [SerializeField]
        private Image mPlayerHeadImage;//玩家头像
        [SerializeField]
        private Text mConfirmBetTextH;//押注(H)
        [SerializeField]
        private Text mConfirmBetTextV;//押注(V)
        [SerializeField]
        private Text mLimitInfoTextH;//限制信息(H)
        [SerializeField]
        private Text mLimitInfoTextV;//限制信息(V)
        [SerializeField]
        private Text mPeriodeTextH;//期号
        [SerializeField]
        private Text mPeriodeTextV;//期号
        //倒计时
        [SerializeField]
        private Text mDaojishiInfoTextH;//倒计时信息(H)
        [SerializeField]
        private Text mDaojishiInfoTextV;//倒计时信息(V)
        [SerializeField]
        private Text mDaojishiStopTextH;//停止下注(H)
        [SerializeField]
        private Text mDaojishiStopTextV;//停止下注(V)
        [SerializeField]
        private Text mDaojishiNumTextH;//倒计时显示时间(H)
        [SerializeField]
        private Text mDaojishiNumTextV;//倒计时显示时间(V)
        [SerializeField]
        private Text mWinLoseText;//输赢金额
        [SerializeField]
        private Image mDaojishiVerticalBKGImg;//倒计时背景图
        [SerializeField]
        private Image mDaojishiHorizontalBKGImg;//倒计时背景图

        /// <summary>
        /// Real-time timestamp (realtimeSinceStartup) at which Update runs the next tick. Setting
        /// it to the current time makes the first tick run on the very next frame.
        /// </summary>
        private float CurCount;
        private float TimeCount;
        private bool IsChangeColor = false;

        /// <summary>
        /// Band edges in seconds for the background colour. Above 40 up to 80 the colour is green
        /// with red rising from 0 toward 1. Above 15 up to 40 it is yellow with green falling from
        /// 1 toward 0. At 15 or less it is red. The last entry is used only as the lower bound in
        /// the countdown setters.
        /// </summary>
        private float[] TimeClip = new float[4]{ 80, 40, 15, 0 };
        /// <summary>
        /// Seconds left. Update subtracts one per tick, and a value of -1 marks an expired or
        /// result state in which neither decrementing nor recolouring happens.
        /// </summary>
        private float CurTimeCount = 80;
        /// <summary>
        /// Every tween started by AnimateNumber is added here, and entries are removed only by
        /// StopTweens or KillTweens.
        /// </summary>
        IList<Tweener> TweenerLst = new List<Tweener>();
        

        /// <summary>
        /// When true, Update runs a tick on the next frame without waiting for CurCount, then
        /// clears the flag.
        /// </summary>
        private bool IsRecetCount = false;
        /// <summary>
        /// Master switch for the countdown in Update. It is cleared when the count drops below
        /// zero, and the pause methods set it either way.
        /// </summary>
        private bool IsCount = false;
        /// <summary>
        /// Arms the tick sound. The first tick after this is false only sets it, so a count started
        /// at 5 stays silent on its first tick and sounds from the second.
        /// </summary>
        private bool IsTick = false;
        private bool IsTimer = false;

        #region 设置背景变化颜色
        /// <summary>
        /// Background colour painted by the two result-status methods.
        /// </summary>
        private Color ResultStatusBgImgColor = new Color(255f / 255,194f / 255,0f);
        /// <summary>
        /// Background colour for the stop and dealing states, also used once by the recolour that
        /// IsResultBgImgColor forces.
        /// </summary>
        private Color StartDealingBgImgColor = new Color(6f / 255,185f / 255,191f / 255);
        /// <summary>
        /// One-shot flag: the next tick that recolours paints StartDealingBgImgColor instead of the
        /// band colour, then clears the flag.
        /// </summary>
        private bool IsResultBgImgColor = false;
        private bool IsStartDealing;//正在发牌
        /// <summary>
        /// Holds a time StartDealingShowTextTime seconds after a stop or dealing call, and is reset
        /// to 0 when a countdown starts.
        /// </summary>
        private float CountForDealingSHow;//发牌显示值
        private float StartDealingShowTextTime = 3.0f;
        #endregion


        /// <summary>
        /// 开始空闲状态，显示下阶段开始倒计时
        /// </summary>
        /// <param name="status"></param>
        /// <param name="seconds"></param>
        public void ShowWaitingCountdown(int status, int seconds)
        {
            // Loads the waiting prompt into both info labels, then starts the count through
            // ShowCountdownPhase, which makes those labels visible.
            mDaojishiInfoTextH.text = LocManager.GetInstance().GetText(Game7LocKeys.KEY_GAME7_TIME_WAITE);
            mDaojishiInfoTextV.text = LocManager.GetInstance().GetText(Game7LocKeys.KEY_GAME7_TIME_WAITE);
            ShowCountdownPhase(status, seconds);
        }
        /// <summary>
        /// 开始倒计时显示
        /// </summary>
        /// <param name="status"></param>
        /// <param name="seconds"></param>
        public void StartCountdown(int status, int seconds)
        {
            // Same steps as ShowCountdownPhase, and status is not read. Because CurCount is set to
            // now, the first tick runs on the next frame and already subtracts one. With seconds =
            // 3 the labels show (2), (1), (0), and about three seconds after the call the value
            // reaches -1, counting stops and OnNoMoreBet is called.
            CountForDealingSHow = 0;
            IsStartDealing = false;
            CurCount = Time.realtimeSinceStartup;//设置倒计时的开始时间
            IsCount = true;
            CurTimeCount = seconds;//设置倒计时的时间
            mDaojishiInfoTextH.enabled = true;
            mDaojishiInfoTextV.enabled = true;
            mDaojishiNumTextH.enabled = true;
            mDaojishiNumTextV.enabled = true;
            mDaojishiStopTextH.enabled = false;
            mDaojishiStopTextV.enabled = false;
            mDaojishiVerticalBKGImg.enabled = true;
            mDaojishiHorizontalBKGImg.enabled = true;
        }
        /// <summary>
        /// 战绩设置
        /// </summary>
        /// <param name="amount"></param>
        public void SetWinLoseAmount(long amount = 0)
        {
            // Zero counts as a win and is shown in green, and only negative amounts turn red.
            mWinLoseText.text = CoinFormatter.MoneyMinus(amount);
            if (amount >= 0)
            {
                mWinLoseText.color = Color.green;
            }
            else
            {
                mWinLoseText.color = Color.red;
            }
        }
        /// <summary>
        /// 设置自己的押注金额
        /// </summary>
        /// <param name="amount"></param>
        /// <param name="animate"></param>
        /// <param name="delay"></param>
        public void SetConfirmBetAmount(long amount, bool animate, float delay = 0f)
        {
            // Both labels must be assigned, or neither is updated. When animating, each label
            // tweens from the number it currently shows, so the two can start from different
            // values.
            if (mConfirmBetTextH && mConfirmBetTextV)
            {
                if (animate)
                {
                    AnimateNumber(mConfirmBetTextH, amount, delay);
                    AnimateNumber(mConfirmBetTextV, amount, delay);
                }
                else
                {
                    mConfirmBetTextH.text = CoinFormatter.MoneyMinus(amount);
                    mConfirmBetTextV.text = CoinFormatter.MoneyMinus(amount);
                }
            }
        }

        /// <summary>
        /// Picks the head sprite from the account's icon string. A missing account or a null or
        /// empty string gives icon 0, and otherwise the string is parsed as an int. A non-numeric
        /// string makes int.Parse throw, so the colour line after it is never reached.
        /// </summary>
        private void Start()
        {
            if (mPlayerHeadImage)
            {
                int icon = 0;
                AccountBaseInfo Info = LoginManager.GetInstance().GetAccountInfo();
                if (Info != null)
                {
                    string IconValue = Info.icon;
                    if (IconValue == null || (IconValue != null && IconValue.Length == 0))
                    {
                        icon = 0;
                    }
                    else icon = int.Parse(IconValue);
                }
                Sprite headSprite = PageManager.GetHeadSpriteAlt(icon);
                mPlayerHeadImage.sprite = headSprite;
            }
            mDaojishiInfoTextH.color = Color.black;
        }

        /// <summary>
        /// Shared start of every countdown: it clears the dealing markers, schedules a tick for the
        /// next frame, loads the seconds, shows the info and number labels and the backgrounds, and
        /// hides the stop text. status is not read. IsTick and IsResultBgImgColor are not reset, so
        /// a flag left set by an earlier stop carries into this count.
        /// </summary>
        public void ShowCountdownPhase(int status, int seconds)
        {
            CountForDealingSHow = 0;
            IsStartDealing = false;
            CurCount = Time.realtimeSinceStartup;//设置倒计时的开始时间
            IsCount = true;
            CurTimeCount = seconds;//设置倒计时的时间
            mDaojishiInfoTextH.enabled = true;
            mDaojishiInfoTextV.enabled = true;
            mDaojishiNumTextH.enabled = true;
            mDaojishiNumTextV.enabled = true;
            mDaojishiStopTextH.enabled = false;
            mDaojishiStopTextV.enabled = false;
            mDaojishiVerticalBKGImg.enabled = true;
            mDaojishiHorizontalBKGImg.enabled = true;
        }

        /// <summary>
        /// 强行停止下注
        /// </summary>
        public void ShowStopState()
        {
            // Forces the end of betting. With CurTimeCount = 0 and IsRecetCount set, the next
            // frame's tick takes 0 to -1 if IsCount is still true, which stops counting and calls
            // OnNoMoreBet at once instead of a second later. IsResultBgImgColor keeps that tick
            // from painting the red band colour over the dealing colour. If counting has already
            // stopped, no tick runs and the flag stays set until the next countdown's first
            // recolour.
            mDaojishiVerticalBKGImg.enabled = true;
            mDaojishiHorizontalBKGImg.enabled = true;
            CurTimeCount = 0;
            IsRecetCount = true;
            IsResultBgImgColor = true;//马上发牌
            //禁用倒计时相关参数
            mDaojishiInfoTextH.enabled = false;
            mDaojishiInfoTextV.enabled = false;
            mDaojishiNumTextH.enabled = false;
            mDaojishiNumTextV.enabled = false;
            mDaojishiStopTextH.enabled = true;
            mDaojishiStopTextH.text = LocManager.GetInstance().GetText(Game7LocKeys.KEY_GAME7_TIME_STOP);
            mDaojishiStopTextH.color = Color.black;
            mDaojishiStopTextV.enabled = true;
            mDaojishiStopTextV.text = LocManager.GetInstance().GetText(Game7LocKeys.KEY_GAME7_TIME_STOP);
            mDaojishiStopTextV.color = Color.black;
            mDaojishiVerticalBKGImg.color = StartDealingBgImgColor;
            mDaojishiHorizontalBKGImg.color = StartDealingBgImgColor;
            IsStartDealing = true;//真正的停止下注
            CountForDealingSHow = Time.realtimeSinceStartup + StartDealingShowTextTime;
        }

        /// <summary>
        /// Does work only when a tick is due. Ticks are timed with realtimeSinceStartup, so they
        /// follow wall-clock time regardless of Time.timeScale.
        /// </summary>
        private void Update()
        {
            if (TimeCount <= Time.realtimeSinceStartup)
            {
                TimeCount = Time.realtimeSinceStartup + 1;
            }
            if (IsCount)
            {
                if (CurCount <= Time.realtimeSinceStartup || IsRecetCount)
                {
                    IsRecetCount = false;
                    // The sound test uses the value before this tick's decrement. Counts 11 down
                    // to 1 play the sound, so the labels read (10) down to (0) as it plays.
                    if (1f <= CurTimeCount && CurTimeCount <= 11f && IsTick)//11秒内的声音
                    {
                        SoundManager.GetInstance().PlaySound(LocManager.GetInstance().GetSoundName(ChipSoundKey.SICBO_TICK));
                    }
                    else
                    {
                        if (!IsTick) IsTick = true;
                        if (!IsTimer) IsTimer = true;
                    }
                    // A value already below zero skips the decrement and recolouring. CurCount is
                    // then not advanced, so while IsCount stays true this block repeats every
                    // frame and only rewrites the number labels to (0).
                    if (CurTimeCount >= 0f)//倒计时
                    {
                        CurTimeCount -= 1;
                        // Reaching -1 is the timeout: counting stops, the tick sound is disarmed
                        // and the root is told betting has closed. This last tick still recolours,
                        // and -1 falls in the red band.
                        if (CurTimeCount < 0)//超时的时候
                        {
                            IsCount = false;
                            IsTick = false;
                            UIGame13Root.Instance().OnNoMoreBet();//停止下注
                        }
                        IsChangeColor = true;
                        // The next tick is scheduled one second from now, not from the previous
                        // schedule, so a late frame pushes back every following tick.
                        CurCount = Time.realtimeSinceStartup + 1f;//下一秒变化
                    }
                    else
                    {
                        IsChangeColor = false;
                    }

                    // Clamp raises the -1 left by the timeout to 0 so the label reads "(0)". Its
                    // upper bound is the value itself, so it never lowers anything. CurTimeCount
                    // itself keeps the negative marker.
                    float shownCount = Mathf.Clamp(CurTimeCount, 0, CurTimeCount);
                    mDaojishiNumTextH.text = "(" + shownCount + ")";
                    mDaojishiNumTextV.text = "(" + shownCount + ")";
                    // Worked values: with 60 left, the first band gives r = (80-60)/40 = 0.5 on
                    // green, so (0.5,1,0). With 20 left, the second band gives g = 1-(40-20)/25 =
                    // 0.2 on yellow, so (1,0.2,0). Values of 15 or less, and any above 80, fall to
                    // red.
                    if (IsChangeColor)
                    {
                        Color TempColor = Color.green;
                        float TempValue = 0f;
                        if (TimeClip[0] >= CurTimeCount && CurTimeCount > TimeClip[1])
                        {
                            TempColor = Color.green;
                            TempValue = (float)(1 * (TimeClip[0] - CurTimeCount) / (TimeClip[0] - TimeClip[1]));
                            TempColor.r = TempValue;
                        }
                        else if (TimeClip[1] >= CurTimeCount && CurTimeCount > TimeClip[2])
                        {
                            TempColor = new Color(1f, 1f, 0f);
                            TempValue = (float)(1 - 1 * (TimeClip[1] - CurTimeCount) / (TimeClip[1] - TimeClip[2]));
                            TempColor.g = TempValue;
                        }
                        else
                        {
                            TempColor = Color.red;
                        }
                        //倒计时文字的值和背景颜色的渐变
                        mDaojishiVerticalBKGImg.color = IsResultBgImgColor ? StartDealingBgImgColor : TempColor;
                        mDaojishiHorizontalBKGImg.color = IsResultBgImgColor ? StartDealingBgImgColor : TempColor;
                        if (IsResultBgImgColor)
                        {
                            IsResultBgImgColor = false;
                        }
                    }
                }
            }
        }
        /// <summary>
        /// 设置倒计时是否停止
        /// </summary>
        /// <param name="paused"></param>
        public void PauseCountdown(bool paused)
        {
            // Only flips IsCount, and CurCount is not moved. After a pause of a second or more,
            // the next frame ticks at once but subtracts only one second, so the countdown runs
            // longer by roughly the time spent paused.
            IsCount = !paused;
        }
        /// <summary>
        /// 设置倒计时是否停止
        /// </summary>
        /// <param name="paused"></param>
        public void SetCountdownPaused(bool paused)
        {
            // Same as PauseCountdown. Resuming when CurTimeCount is -1 restarts no count, because
            // a negative value is never decremented.
            IsCount = !paused;
        }
        /// <summary>
        /// 数值变更动画
        /// </summary>
        /// <param name="text"></param>
        /// <param name="target"></param>
        /// <param name="delay"></param>
        /// <param name="duration"></param>
        /// <returns></returns>
        private Tweener AnimateNumber(Text text, long target, float delay = 0.0f, float duration = -1f)
        {
            // The start value is read back from the label: the text after the last ':' with commas
            // removed, so "1,250" gives 1250. If that text does not parse as a long, the label is
            // left unchanged and null is returned. Null is also returned when the shown value
            // already equals target.
            long s_num = 0;
            string[] s_Split = text.text.Split(':');
            bool result = long.TryParse(s_Split[s_Split.Length - 1].Replace(",", string.Empty), out s_num);

            if (result)
            {
                if (s_num == target)
                {
                    return null;
                }

                // -1 is the default marker meaning BetUiHelper.DefaultFadeX is used.
                if (duration == -1f)
                {
                    duration = BetUiHelper.DefaultFadeX;
                }

                Tweener tweener = null;
                // The tween runs on float and each step truncates to long for display. A float
                // cannot hold every long above 16,777,216, so OnComplete writes the exact target
                // at the end. The label keeps its old text during the delay. Killing the tween
                // skips OnComplete and leaves an intermediate value showing.
                tweener = DOTween.To(value => text.text = CoinFormatter.MoneyMinus((long)value), (float)s_num, (float)target, duration).SetDelay(delay).OnComplete(() => {
                    text.text = CoinFormatter.MoneyMinus(target);
                });

                TweenerLst.Add(tweener);

                return tweener;
            }
            return null;
        }
        /// <summary>
        /// 设置期号
        /// </summary>
        /// <param name="period"></param>
        public void SetPeriodLabel(string period)
        {
            // Each period label is set only if it is assigned, and SetPeriodText does the same.
            if (mPeriodeTextH)
            {
                mPeriodeTextH.text = period;
            }
            if (mPeriodeTextV)
            {
                mPeriodeTextV.text = period;
            }
        }
        /// <summary>
        /// 设置期号
        /// </summary>
        /// <param name="period"></param>
        public void SetPeriodText(string period)
        {
            if (mPeriodeTextH)
            {
                mPeriodeTextH.text = period;
            }
            if (mPeriodeTextV)
            {
                mPeriodeTextV.text = period;
            }
        }
        /// <summary>
        /// 设置玩家自己的信息
        /// </summary>
        /// <param name="info"></param>
        /// <param name="amount"></param>
        /// <param name="animate"></param>
        /// <param name="delay"></param>
        public void SetPlayerInfoAndNumbers(string info, long amount, bool animate, float delay)
        {
            // A number label is updated only when the info label of the same orientation is
            // assigned. Each animated label tweens from its own shown value, and
            // SetPlayerInfoWithAnimation does exactly the same.
            if (mPlayerInfoTextH)
            {
                mPlayerInfoTextH.text = info;
                if (mPlayerNumbTextH)
                {
                    if (animate)
                    {
                        AnimateNumber(mPlayerNumbTextH, amount, delay);
                    }
                    else
                    {
                        mPlayerNumbTextH.text = CoinFormatter.MoneyMinus(amount);
                    }
                }
            }

            if (mPlayerInfoTextV)
            {
                mPlayerInfoTextV.text = info;
                if (mPlayerNumbTextV)
                {
                    if (animate)
                    {
                        AnimateNumber(mPlayerNumbTextV, amount, delay);
                    }
                    else
                    {
                        mPlayerNumbTextV.text = CoinFormatter.MoneyMinus(amount);
                    }
                }
            }
        }
        /// <summary>
        /// 设置标题文字
        /// </summary>
        /// <param name="title"></param>
        public void SetTitleText(string title)
        {
            // Writes mTitleText without a null check, and SetTitleLabel does the same.
            mTitleText.text = title;
        }
        /// <summary>
        /// 设置输赢值
        /// </summary>
        /// <param name="amount"></param>
        public void UpdateWinLoseAmount(long amount = 0)
        {
            // Same rule as SetWinLoseAmount: -5 shows red, and 0 or above shows green.
            mWinLoseText.text = CoinFormatter.MoneyMinus(amount);
            if (amount >= 0)
            {
                mWinLoseText.color = Color.green;
            }
            else
            {
                mWinLoseText.color = Color.red;
            }
        }
        /// <summary>
        /// 开始发牌
        /// </summary>
        public void ShowDealingState()
        {
            // Switches the panel to the dealing text and colour. CurTimeCount is zeroed without
            // forcing a tick or setting IsResultBgImgColor. If IsCount is still true, the next
            // scheduled tick takes 0 to -1, calls OnNoMoreBet and paints the red band colour over
            // the dealing colour.
            mDaojishiVerticalBKGImg.enabled = true;
            mDaojishiHorizontalBKGImg.enabled = true;
            IsRecetCount = false;
            CurTimeCount = 0;
            IsStartDealing = true;
            CountForDealingSHow = Time.realtimeSinceStartup + StartDealingShowTextTime;
            //禁用倒计时相关参数
            mDaojishiInfoTextH.enabled = false;
            mDaojishiInfoTextV.enabled = false;
            mDaojishiNumTextH.enabled = false;
            mDaojishiNumTextV.enabled = false;
            mDaojishiStopTextH.enabled = true;
            mDaojishiStopTextH.text = LocManager.GetInstance().GetText(Game7LocKeys.KEY_GAME7_TIME_DEALING);
            mDaojishiStopTextH.color = Color.black;
            mDaojishiStopTextV.enabled = true;
            mDaojishiStopTextV.text = LocManager.GetInstance().GetText(Game7LocKeys.KEY_GAME7_TIME_DEALING);
            mDaojishiStopTextV.color = Color.black;
            mDaojishiVerticalBKGImg.color = StartDealingBgImgColor;
            mDaojishiHorizontalBKGImg.color = StartDealingBgImgColor;
        }
        /// <summary>
        /// 设置押注限额
        /// </summary>
        /// <param name="min"></param>
        /// <param name="max"></param>
        public void SetLimitRange(long min, long max)
        {
            // Shows min and max joined by a hyphen, each formatted by BetUiHelper.FormatAmount,
            // and writes each label only if it is assigned. SetLimitRangeText is identical.
            if (mLimitInfoTextH)
            {
                mLimitInfoTextH.text = BetUiHelper.FormatAmount(min) + "-" + BetUiHelper.FormatAmount(max);
            }
            if (mLimitInfoTextV)
            {
                mLimitInfoTextV.text = BetUiHelper.FormatAmount(min) + "-" + BetUiHelper.FormatAmount(max);
            }
        }
        /// <summary>
        /// 显示发牌状态
        /// </summary>
        public void ShowDealingPhase()
        {
            // Same steps as ShowDealingState, with the same effect on a countdown that is still
            // running.
            mDaojishiVerticalBKGImg.enabled = true;
            mDaojishiHorizontalBKGImg.enabled = true;
            IsRecetCount = false;
            CurTimeCount = 0;
            IsStartDealing = true;
            CountForDealingSHow = Time.realtimeSinceStartup + StartDealingShowTextTime;
            //禁用倒计时相关参数
            mDaojishiInfoTextH.enabled = false;
            mDaojishiInfoTextV.enabled = false;
            mDaojishiNumTextH.enabled = false;
            mDaojishiNumTextV.enabled = false;
            mDaojishiStopTextH.enabled = true;
            mDaojishiStopTextH.text = LocManager.GetInstance().GetText(Game7LocKeys.KEY_GAME7_TIME_DEALING);
            mDaojishiStopTextH.color = Color.black;
            mDaojishiStopTextV.enabled = true;
            mDaojishiStopTextV.text = LocManager.GetInstance().GetText(Game7LocKeys.KEY_GAME7_TIME_DEALING);
            mDaojishiStopTextV.color = Color.black;
            mDaojishiVerticalBKGImg.color = StartDealingBgImgColor;
            mDaojishiHorizontalBKGImg.color = StartDealingBgImgColor;
        }

        /// <summary>
        /// 设置下阶段的下注开始倒计时
        /// </summary>
        /// <param name="status"></param>
        /// <param name="seconds"></param>
        public void ShowStartCountdown(int status, int seconds)//设置下阶段的下注开始倒计时
        {
            // Loads the start prompt, then delegates to ShowCountdownPhase, where status is not
            // used.
            mDaojishiInfoTextH.text = LocManager.GetInstance().GetText(Game7LocKeys.KEY_GAME7_TIME_START);
            mDaojishiInfoTextV.text = LocManager.GetInstance().GetText(Game7LocKeys.KEY_GAME7_TIME_START);
            ShowCountdownPhase(status, seconds);
        }

        /// <summary>
        /// 显示结算状态
        /// </summary>
        public void ShowResultStatus()
        {
            // Hides every countdown label and paints the result colour. IsCount is left unchanged,
            // so if counting is still on, Update keeps running its tick block every frame but no
            // longer recolours. ResetToResultStatus does the same.
            mDaojishiVerticalBKGImg.enabled = true;
            mDaojishiHorizontalBKGImg.enabled = true;
            CurTimeCount = -1f;//避免继续变色
            IsRecetCount = false;
            IsStartDealing = false;
            //禁用倒计时相关参数
            mDaojishiInfoTextH.enabled = false;
            mDaojishiInfoTextV.enabled = false;
            mDaojishiNumTextH.enabled = false;
            mDaojishiNumTextV.enabled = false;
            mDaojishiStopTextH.enabled = false;
            mDaojishiStopTextV.enabled = false;
            mDaojishiVerticalBKGImg.color = ResultStatusBgImgColor;
            mDaojishiHorizontalBKGImg.color = ResultStatusBgImgColor;
        }

        /// <summary>
        /// 设置下阶段的下注开始倒计时
        /// </summary>
        /// <param name="status"></param>
        /// <param name="seconds"></param>
        public void RestartCountdown(int status, int seconds)//设置下阶段的下注开始倒计时
        {
            // Same as ShowStartCountdown.
            mDaojishiInfoTextH.text = LocManager.GetInstance().GetText(Game7LocKeys.KEY_GAME7_TIME_START);
            mDaojishiInfoTextV.text = LocManager.GetInstance().GetText(Game7LocKeys.KEY_GAME7_TIME_START);
            ShowCountdownPhase(status, seconds);
        }
        /// <summary>
        /// 停止所有数值动画
        /// </summary>
        public void StopTweens()
        {
            // Kills each tracked tween without running its OnComplete, then empties the list so
            // the killed tweens are not touched again. KillTweens is identical.
            print("text info stop tween now");
            for (int i = 0; i < TweenerLst.Count; i++)
            {
                if (TweenerLst[i] != null)
                    TweenerLst[i].Kill();
            }
            TweenerLst.Clear();
        }
        /// <summary>
        /// 停止所有数值动画
        /// </summary>
        public void KillTweens()
        {
            print("text info stop tween now");
            for (int i = 0; i < TweenerLst.Count; i++)
            {
                if (TweenerLst[i] != null)
                    TweenerLst[i].Kill();
            }
            TweenerLst.Clear();
        }
        /// <summary>
        /// 设置下阶段的等待倒计时
        /// </summary>
        /// <param name="status"></param>
        /// <param name="seconds"></param>
        public void ResetWaitingCountdown(int status, int seconds)
        {
            // Same as ShowWaitingCountdown.
            mDaojishiInfoTextH.text = LocManager.GetInstance().GetText(Game7LocKeys.KEY_GAME7_TIME_WAITE);
            mDaojishiInfoTextV.text = LocManager.GetInstance().GetText(Game7LocKeys.KEY_GAME7_TIME_WAITE);
            ShowCountdownPhase(status, seconds);
        }
        /// <summary>
        /// 设置主标题
        /// </summary>
        /// <param name="title"></param>
        public void SetTitleLabel(string title)
        {
            mTitleText.text = title;
        }
        /// <summary>
        /// 倒计时设置
        /// </summary>
        /// <param name="seconds"></param>
        public void SetCountdownValue(int seconds)
        {
            // Only values from 0 to 80 inclusive (TimeClip[3] to TimeClip[0]) are accepted, and
            // others are ignored without notice. IsRecetCount makes the next frame tick at once
            // and subtract one, so seconds = 30 shows (29) on yellow with g = 1-(40-29)/25 = 0.56,
            // and seconds = 0 ends betting on the next frame. Labels are not re-enabled here, so
            // after a stop or result call the new count runs with its labels hidden.
            if (TimeClip[0] >= seconds && seconds >= TimeClip[3])//倒计时设置
            {
                CurTimeCount = seconds;
                IsRecetCount = true;
                IsCount = true;
            }
        }
        /// <summary>
        /// 倒计时设置
        /// </summary>
        /// <param name="seconds"></param>
        public void SetCountdownSeconds(int seconds)
        {
            // Same as SetCountdownValue, including the 0 to 80 range check.
            if (TimeClip[0] >= seconds && seconds >= TimeClip[3])
            {
                CurTimeCount = seconds;
                IsRecetCount = true;
                IsCount = true;
            }
        }
        /// <summary>
        /// 设置玩家自己的信息
        /// </summary>
        /// <param name="info"></param>
        /// <param name="amount"></param>
        /// <param name="animate"></param>
        /// <param name="delay"></param>
        public void SetPlayerInfoWithAnimation(string info, long amount, bool animate, float delay)
        {
            // Same as SetPlayerInfoAndNumbers.
            if (mPlayerInfoTextH)
            {
                mPlayerInfoTextH.text = info;
                if (mPlayerNumbTextH)
                {
                    if (animate)
                    {
                        AnimateNumber(mPlayerNumbTextH, amount, delay);
                    }
                    else
                    {
                        mPlayerNumbTextH.text = CoinFormatter.MoneyMinus(amount);
                    }
                }
            }

            if (mPlayerInfoTextV)
            {
                mPlayerInfoTextV.text = info;
                if (mPlayerNumbTextV)
                {
                    if (animate)
                    {
                        AnimateNumber(mPlayerNumbTextV, amount, delay);
                    }
                    else
                    {
                        mPlayerNumbTextV.text = CoinFormatter.MoneyMinus(amount);
                    }
                }
            }
        }
        /// <summary>
        /// 显示结算状态
        /// </summary>
        public void ResetToResultStatus()
        {
            // Same steps as ShowResultStatus.
            mDaojishiVerticalBKGImg.enabled = true;
            mDaojishiHorizontalBKGImg.enabled = true;
            //取消掉背景的颜色变换
            CurTimeCount = -1f;//避免继续变色
            IsRecetCount = false;
            IsStartDealing = false;
            //禁用倒计时相关参数
            mDaojishiInfoTextH.enabled = false;
            mDaojishiInfoTextV.enabled = false;
            mDaojishiNumTextH.enabled = false;
            mDaojishiNumTextV.enabled = false;
            mDaojishiStopTextH.enabled = false;
            mDaojishiStopTextV.enabled = false;
            mDaojishiVerticalBKGImg.color = ResultStatusBgImgColor;
            mDaojishiHorizontalBKGImg.color = ResultStatusBgImgColor;
        }
        /// <summary>
        /// 强行停止下注
        /// </summary>
        public void ShowStopStateResult()
        {
            // Same steps as ShowStopState, including forcing the timeout tick on the next frame.
            mDaojishiVerticalBKGImg.enabled = true;
            mDaojishiHorizontalBKGImg.enabled = true;
            CurTimeCount = 0;
            IsRecetCount = true;
            IsResultBgImgColor = true;//马上发牌
            //禁用倒计时相关参数
            mDaojishiInfoTextH.enabled = false;
            mDaojishiInfoTextV.enabled = false;
            mDaojishiNumTextH.enabled = false;
            mDaojishiNumTextV.enabled = false;
            mDaojishiStopTextH.enabled = true;
            mDaojishiStopTextH.text = LocManager.GetInstance().GetText(Game7LocKeys.KEY_GAME7_TIME_STOP);
            mDaojishiStopTextH.color = Color.black;
            mDaojishiStopTextV.enabled = true;
            mDaojishiStopTextV.text = LocManager.GetInstance().GetText(Game7LocKeys.KEY_GAME7_TIME_STOP);
            mDaojishiStopTextV.color = Color.black;
            mDaojishiVerticalBKGImg.color = StartDealingBgImgColor;
            mDaojishiHorizontalBKGImg.color = StartDealingBgImgColor;
            IsStartDealing = true;//真正的停止下注
            CountForDealingSHow = Time.realtimeSinceStartup + StartDealingShowTextTime;
        }
        /// <summary>
        /// 设置押注显示
        /// </summary>
        /// <param name="amount"></param>
        /// <param name="animate"></param>
        /// <param name="delay"></param>
        public void SetConfirmBetAmountAnimated(long amount, bool animate, float delay = 0f)
        {
            // Same as SetConfirmBetAmount, so nothing changes unless both labels are assigned.
            if (mConfirmBetTextH && mConfirmBetTextV)
            {
                if (animate)
                {
                    AnimateNumber(mConfirmBetTextH, amount, delay);
                    AnimateNumber(mConfirmBetTextV, amount, delay);
                }
                else
                {
                    mConfirmBetTextH.text = CoinFormatter.MoneyMinus(amount);
                    mConfirmBetTextV.text = CoinFormatter.MoneyMinus(amount);
                }
            }
        }
        /// <summary>
        /// 押注限额
        /// </summary>
        /// <param name="min"></param>
        /// <param name="max"></param>
        public void SetLimitRangeText(long min, long max)
        {
            if (mLimitInfoTextH)
            {
                mLimitInfoTextH.text = BetUiHelper.FormatAmount(min) + "-" + BetUiHelper.FormatAmount(max);
            }
            if (mLimitInfoTextV)
            {
                mLimitInfoTextV.text = BetUiHelper.FormatAmount(min) + "-" + BetUiHelper.FormatAmount(max);
            }
        }

        /// <summary>
        /// Drops the inspector references and the tween list, and the tweens still in the list are
        /// not killed here.
        /// </summary>
        private void OnDestroy()
        {
            mPlayerInfoTextH = null;
            mPlayerInfoTextV = null;
            mPlayerNumbTextH = null;
            mPlayerNumbTextV = null;
            mConfirmBetTextH = null;
            mConfirmBetTextV = null;
            mLimitInfoTextH = null;
            mLimitInfoTextV = null;
            mPeriodeTextH = null;
            mPeriodeTextV = null;
            mDaojishiInfoTextH = null;
            mDaojishiInfoTextV = null;
            mDaojishiStopTextH = null;
            mDaojishiStopTextV = null;
            mDaojishiNumTextH = null;
            mDaojishiNumTextV = null;
            mDaojishiVerticalBKGImg = null;
            mDaojishiHorizontalBKGImg = null;
            TweenerLst = null;
        }
    }
}
