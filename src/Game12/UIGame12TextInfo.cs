/*
 * Drives a betting game's information panel: title, player name and stake, confirmed bet, bet
 * limits, period label, win/lose total, and a countdown that recolors its background as time runs
 * out. Most labels come as H and V copies, and each setter writes both. The phase methods
 * (wait/start, stop, dealing, result) set shared fields such as CurTimeCount, IsCount,
 * IsRecetCount and IsResultBgImgColor. Update reads those fields once per real-time second to
 * decrement the count, play a tick sound, recolor the background and, when the count passes zero,
 * call UIGame12Root's ShowNoMoreBetsCue. Animated numbers go through DOCountUp, whose tweens stay
 * in TweenerLst until StopAllTweens or KillAllTweens kills them.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using System.Collections.Generic;
using System;

namespace Game12
{
    public class UIGame12TextInfo : MonoBehaviour
    {

        /// <summary>
        /// References are assigned in the Inspector. The setters guard some of them with Unity's
        /// object bool check, but the countdown and phase methods use the Daojishi labels and
        /// images directly, so those must be assigned.
        /// </summary>
        [SerializeField]
        private Text mTitleText;
        [SerializeField]
        private Text mPlayerInfoTextH;
        [SerializeField]
        private Text mPlayerInfoTextV;
        [SerializeField]
        private Text mPlayerNumbTextH;
        [SerializeField]
        private Text mPlayerNumbTextV;
        [SerializeField]
        private Image mPlayerHeadImage;
        [SerializeField]
        private Text mConfirmBetTextH;
        [SerializeField]
        private Text mConfirmBetTextV;
        [SerializeField]
        private Text mLimitInfoTextH;
        [SerializeField]
        private Text mLimitInfoTextV;
        [SerializeField]
        private Text mPeriodeTextH;
        [SerializeField]
        private Text mPeriodeTextV;
        [SerializeField]
        private Text mDaojishiInfoTextH;
        [SerializeField]
        private Text mDaojishiInfoTextV;
        [SerializeField]
        private Text mDaojishiStopTextH;
        [SerializeField]
        private Text mDaojishiStopTextV;
        [SerializeField]
        private Text mDaojishiNumTextH;
        [SerializeField]
        private Text mDaojishiNumTextV;
        [SerializeField]
        private Text mWinLoseText;
        [SerializeField]
        private Image mDaojishiVerticalBKGImg;
        [SerializeField]
        private Image mDaojishiHorizontalBKGImg;

        /// <summary>
        /// 倒计时时间变化点
        /// </summary>
        private float[] TimeClip = { 80, 40, 15, 0 };
        /// <summary>
        /// 倒计时当前时间
        /// </summary>
        private float CurTimeCount = 80;
        /// <summary>
        /// 开始发牌/休息/停止下注 改变背景颜色以及文字显示的时间
        /// </summary>
        private float StartDealingShowTextTime = 3;
        /// <summary>
        /// 当前计时
        /// </summary>
        private float CurCount;

        /// <summary>
        /// 当前计时
        /// </summary>
        private float TimeCount;
        /// <summary>
        /// 当前是否改变颜色
        /// </summary>
        private bool IsChangeColor;
        /// <summary>
        /// 重新计时
        /// </summary>
        private bool IsRecetCount;

        /// <summary>
        /// 是否进行倒计时
        /// </summary>
        private bool IsCount;

        // 是否倒计时
        private bool IsTick;
        private bool IsTimer;
        /// <summary>
        /// 开牌结果背景调颜色
        /// </summary>
        private Color ResultStatusBgImgColor = new Color(255f / 255f, 194f / 255f, 0f / 255f, 255f / 255f);

        /// <summary>
        /// 停止下注，开始发牌背景颜色
        /// </summary>
        private Color StartDealingBgImgColor = new Color(6f / 255f, 185f / 255f, 191f / 255f, 255f / 255f);

        /// <summary>
        /// 倒计时是否改变当前背景色
        /// </summary>
        private bool IsResultBgImgColor;
    
        /// <summary>
        /// 开始发牌和停止下注显示状态背景色及文字显示时间统计
        /// </summary>
        private bool IsStartDealing;

        /// <summary>
        /// 倒计时统计值，系统时间 + StartDealingShowTextTime 秒
        /// </summary>
        private float CountForDealingSHow;

        /// <summary>
        /// Every tween that DOCountUp starts is added here so it can be killed later. Entries leave
        /// the list only when the whole list is cleared.
        /// </summary>
        private List<Tweener> TweenerLst = new List<Tweener>();

        /// <summary>
        /// Behaves the same as ShowWaitPhase: writes the localized waiting caption to both info
        /// labels, then EnableCountdownDisplay starts counting from count.
        /// </summary>
        public void ShowWaitPhaseAlt(int state, int count)
        {
            mDaojishiInfoTextH.text = LMMonoSingleton<LocManager>.GetInstance().GetText(Game7LocKeys.KEY_GAME7_TIME_WAITE);
            mDaojishiInfoTextV.text = LMMonoSingleton<LocManager>.GetInstance().GetText(Game7LocKeys.KEY_GAME7_TIME_WAITE);
            EnableCountdownDisplay(state, count);
        }

        /// <summary>
        /// Behaves the same as SetWinLoseAmount. Zero and positive amounts are shown green and
        /// negative ones red.
        /// </summary>
        public void SetWinLoseText(long param = 0)
        {
            mWinLoseText.text = CoinFormatter.MoneyMinus(param);
            if (param >= 0)
            {
                mWinLoseText.color = Color.green;
            }
            else
            {
                mWinLoseText.color = Color.red;
            }
        }

        /// <summary>
        /// Animates a label from the number it currently shows up to _setValue after
        /// _tweenDelaySec, and returns the tween, or null when nothing is animated.
        /// </summary>
        private Tweener DOCountUp(Text _tarText, long _setValue, 
         float _tweenDelaySec = 0.0f, float tweenDurationSec = -1f)
        {
            var target = _tarText;
            var value = _setValue;
            // -1 is the marker for the default duration, which is GameTables.AnimationSpeedA.
            if (tweenDurationSec == -1f)
            {
                tweenDurationSec = GameTables.AnimationSpeedA;
            }

            long iStartValue = 0;
            // The start value is parsed from the label's current text: "Bet: 1,200" splits on ':'
            // to " 1,200", drops the commas and parses as 1200. Text without a colon is used
            // whole.
            var temp = target.text.Split(':');
            string numberText = temp[temp.Length - 1];
            numberText = numberText.Replace(",", string.Empty);
            // If the text does not parse as a long, no tween starts and the label keeps its old
            // text.
            if (long.TryParse(numberText, out iStartValue))
            {
                // When the label already shows the target, no tween is made. Callers in this class
                // ignore the returned value.
                if (iStartValue == value)
                {
                    return null;
                }

                Tweener inTR = null;
                // The tween runs over a float and each step truncates it to long. Floats are exact
                // only up to 16,777,216, so intermediate values of large amounts are approximate;
                // OnComplete then writes the exact long.
                inTR = DOTween.To((f) =>
                {
                    long iAct = (long)f;
                    long longCash = (long)iAct;
                    target.text = CoinFormatter.MoneyMinus(longCash);
                }, iStartValue, value, tweenDurationSec)
                 .SetDelay(_tweenDelaySec)
                 .OnComplete(() =>
                 {
                     target.text = CoinFormatter.MoneyMinus(value);
                 });

                // An earlier tween on the same label is not killed here, so both can write to it
                // until one of them ends.
                TweenerLst.Add(inTR);

                return inTR;
            }
            else
            {
                return null;
            }

        }

        /// <summary>
        /// Switches to the stop-betting banner: hides the countdown labels, shows the localized
        /// stop text in black, and paints both backgrounds with StartDealingBgImgColor.
        /// </summary>
        public void ShowStopPhase()
        {
            mDaojishiVerticalBKGImg.enabled = true;
            mDaojishiHorizontalBKGImg.enabled = true;

            // If IsCount is still true, IsRecetCount makes the next Update frame run at once. The
            // count goes from 0 to -1, which stops counting and fires ShowNoMoreBetsCue.
            // IsResultBgImgColor keeps that pass on StartDealingBgImgColor instead of red. If
            // IsCount is already false, Update does nothing.
            CurTimeCount = 0;
            IsRecetCount = true;
            IsResultBgImgColor = true;

            mDaojishiInfoTextH.enabled = false;
            mDaojishiInfoTextV.enabled = false;
            mDaojishiNumTextH.enabled = false;
            mDaojishiNumTextV.enabled = false;

            mDaojishiStopTextH.enabled = true;
            mDaojishiStopTextH.text = LMMonoSingleton<LocManager>.GetInstance().GetText(Game7LocKeys.KEY_GAME7_TIME_STOP);
            mDaojishiStopTextH.color = Color.black;

            mDaojishiStopTextV.enabled = true;
            mDaojishiStopTextV.text = LMMonoSingleton<LocManager>.GetInstance().GetText(Game7LocKeys.KEY_GAME7_TIME_STOP);
            mDaojishiStopTextV.color = Color.black;

            mDaojishiVerticalBKGImg.color = StartDealingBgImgColor;
            mDaojishiHorizontalBKGImg.color = StartDealingBgImgColor;

            IsStartDealing = true;
            // Uses realtimeSinceStartup, so the 3-second mark from StartDealingShowTextTime is not
            // affected by Time.timeScale.
            CountForDealingSHow = Time.realtimeSinceStartup + StartDealingShowTextTime;
        }


        /// <summary>
        /// Same banner layout as ShowStopPhase but with the localized dealing text.
        /// </summary>
        public void ShowDealingBanner()
        {
            mDaojishiVerticalBKGImg.enabled = true;
            mDaojishiHorizontalBKGImg.enabled = true;

            // IsRecetCount is cleared, so no immediate pass runs. If IsCount is still true, the
            // next one-second tick takes 0 to -1 and fires ShowNoMoreBetsCue. That tick paints the
            // -1 band color (red) unless IsResultBgImgColor is still set.
            IsRecetCount = false;
            CurTimeCount = 0;


            IsStartDealing = true;
            CountForDealingSHow = Time.realtimeSinceStartup + StartDealingShowTextTime;

            mDaojishiInfoTextH.enabled = false;
            mDaojishiInfoTextV.enabled = false;
            mDaojishiNumTextH.enabled = false;
            mDaojishiNumTextV.enabled = false;

            mDaojishiStopTextH.enabled = true;
            mDaojishiStopTextH.text = LMMonoSingleton<LocManager>.GetInstance().GetText(Game7LocKeys.KEY_GAME7_TIME_DEALING);
            mDaojishiStopTextH.color = Color.black;

            mDaojishiStopTextV.enabled = true;
            mDaojishiStopTextV.text = LMMonoSingleton<LocManager>.GetInstance().GetText(Game7LocKeys.KEY_GAME7_TIME_DEALING);
            mDaojishiStopTextV.color = Color.black;

            mDaojishiVerticalBKGImg.color = StartDealingBgImgColor;
            mDaojishiHorizontalBKGImg.color = StartDealingBgImgColor;
        }
        //显示倒数数值减秒
        public void ResumeCountIfInRange(int param1)
        {
            // Only values from TimeClip[0] down to TimeClip[3] (80 to 0) are taken; anything else
            // is ignored. IsRecetCount forces an immediate Update pass that decrements at once, so
            // passing 30 shows (29). The call also resumes a paused count.
            if (TimeClip[0] >= param1 && param1 >= TimeClip[3])
            {
                CurTimeCount = param1;
                IsRecetCount = true;
                IsCount = true;
            }
        }

        /// <summary>
        /// Behaves the same as ShowResultPhase.
        /// </summary>
        public void ShowResultPhaseRestart()
        {

            mDaojishiVerticalBKGImg.enabled = true;
            mDaojishiHorizontalBKGImg.enabled = true;

            // -1 marks the result state. If IsCount is still true, Update skips the decrement and
            // the recolor, so the result background stays, the cue is not fired again, and the
            // label reads (0).
            CurTimeCount = -1;
            IsRecetCount = false;

            IsStartDealing = false;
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
        /// Behaves the same as ShowStopPhase.
        /// </summary>
        public void ShowStopPhaseRestart()
        {
            mDaojishiVerticalBKGImg.enabled = true;
            mDaojishiHorizontalBKGImg.enabled = true;

            CurTimeCount = 0;
            IsRecetCount = true;
            IsResultBgImgColor = true;

            mDaojishiInfoTextH.enabled = false;
            mDaojishiInfoTextV.enabled = false;
            mDaojishiNumTextH.enabled = false;
            mDaojishiNumTextV.enabled = false;

            mDaojishiStopTextH.enabled = true;
            mDaojishiStopTextH.text = LMMonoSingleton<LocManager>.GetInstance().GetText(Game7LocKeys.KEY_GAME7_TIME_STOP);
            mDaojishiStopTextH.color = Color.black;

            mDaojishiStopTextV.enabled = true;
            mDaojishiStopTextV.text = LMMonoSingleton<LocManager>.GetInstance().GetText(Game7LocKeys.KEY_GAME7_TIME_STOP);
            mDaojishiStopTextV.color = Color.black;

            mDaojishiVerticalBKGImg.color = StartDealingBgImgColor;
            mDaojishiHorizontalBKGImg.color = StartDealingBgImgColor;


            IsStartDealing = true;
            CountForDealingSHow = Time.realtimeSinceStartup + StartDealingShowTextTime;
        }

        /// <summary>
        /// Behaves the same as ShowDealingBanner.
        /// </summary>
        public void ShowDealingBannerRestart()
        {
            mDaojishiVerticalBKGImg.enabled = true;
            mDaojishiHorizontalBKGImg.enabled = true;

            IsRecetCount = false;
            CurTimeCount = 0;


            IsStartDealing = true;
            CountForDealingSHow = Time.realtimeSinceStartup + StartDealingShowTextTime;

            mDaojishiInfoTextH.enabled = false;
            mDaojishiInfoTextV.enabled = false;
            mDaojishiNumTextH.enabled = false;
            mDaojishiNumTextV.enabled = false;

            mDaojishiStopTextH.enabled = true;
            mDaojishiStopTextH.text = LMMonoSingleton<LocManager>.GetInstance().GetText(Game7LocKeys.KEY_GAME7_TIME_DEALING);
            mDaojishiStopTextH.color = Color.black;

            mDaojishiStopTextV.enabled = true;
            mDaojishiStopTextV.text = LMMonoSingleton<LocManager>.GetInstance().GetText(Game7LocKeys.KEY_GAME7_TIME_DEALING);
            mDaojishiStopTextV.color = Color.black;

            mDaojishiVerticalBKGImg.color = StartDealingBgImgColor;
            mDaojishiHorizontalBKGImg.color = StartDealingBgImgColor;

        }

        /// <summary>
        /// 开始下注后刷新倒计时
        /// </summary>
        /// <param name="state">状态</param>
        /// <param name="count">倒计时值</param>
        public void BeginCountdownDisplay(int state, int count)
        {
            // Behaves the same as EnableCountdownDisplay.
            CountForDealingSHow = 0;
            IsStartDealing = false;


            // Setting CurCount to now makes the next Update pass due immediately. Because the
            // decrement happens before display, a start value of 80 shows (79) on the first frame.
            CurCount = Time.realtimeSinceStartup;
            IsCount = true;
            CurTimeCount = count;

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
        /// true pauses the countdown and false resumes it. On resume, CurCount is usually already
        /// in the past, so a tick happens right away.
        /// </summary>
        public void SetCountPaused(bool param1)
        {
            IsCount = !param1;
        }


        /// <summary>
        /// Behaves the same as ShowStartPhase.
        /// </summary>
        public void ShowStartCountdown(int state, int param1)
        {
            mDaojishiInfoTextH.text = LMMonoSingleton<LocManager>.GetInstance().GetText(Game7LocKeys.KEY_GAME7_TIME_START);
            mDaojishiInfoTextV.text = LMMonoSingleton<LocManager>.GetInstance().GetText(Game7LocKeys.KEY_GAME7_TIME_START);
            EnableCountdownDisplay(state, param1);
        }



        /// <summary>
        /// 刷新玩家头像
        /// </summary>
        void Game12RefreshHeadImage()
        {
            // Unity's bool check skips a missing or destroyed image. The info label recolor below
            // still runs either way.
            if (mPlayerHeadImage)
            {
                int iconId = 0;

                ClientProto.AccountBaseInfo selfAccountBaseInfo = LMMonoSingleton<LoginManager>.GetInstance().GetAccountInfo();

                if (selfAccountBaseInfo != null)
                {
                    string icon = selfAccountBaseInfo.icon;
                    // A null account, or a null or empty icon, falls back to icon 0. Any other
                    // text goes through int.Parse, which throws FormatException for non-numeric
                    // text.
                    if (icon == null || (icon != null && icon.Length == 0))
                    {
                        iconId = 0;
                    }
                    else
                    {
                        iconId = int.Parse(icon);
                    }
                }

                Sprite iconToShow = PageManager.GetHeadSpriteAlt(iconId);

                mPlayerHeadImage.sprite = iconToShow;
            }
            // Only the H info label is recolored here.
            mDaojishiInfoTextH.color = Color.black;
        }

        /// <summary>
        /// Kill(false) does not run OnComplete, so an interrupted label keeps whatever intermediate
        /// value it reached. The loop reads TweenerLst, which OnDestroy sets to null, so this must
        /// run before destruction.
        /// </summary>
        public void StopAllTweens()
        {
            print("text info stop tween now");
            for (int i = 0; i < TweenerLst.Count; i++)
            {
                if (TweenerLst[i] != null)
                {
                    TweenerLst[i].Kill(false);
                }
            }
            TweenerLst.Clear();
        }

        /// <summary>
        /// Behaves the same as SetConfirmBetValue. Nothing happens unless both labels exist. When
        /// param2 is true, each label animates from its current number after param3 seconds;
        /// otherwise the formatted value is written at once.
        /// </summary>
        public void SetConfirmBet(long param1, bool param2, float param3 = 0)
        {
            if (mConfirmBetTextH && mConfirmBetTextV)
            {
                if (param2)
                {
                    DOCountUp(mConfirmBetTextH, param1, param3);
                    DOCountUp(mConfirmBetTextV, param1, param3);
                }
                else
                {
                    mConfirmBetTextH.text = CoinFormatter.MoneyMinus(param1);
                    mConfirmBetTextV.text = CoinFormatter.MoneyMinus(param1);
                }
            }
        }


        /// <summary>
        /// The head-image refresh is private and called only from here, so the sprite is set once
        /// for the component's lifetime.
        /// </summary>
        private void Start()
        {
            Game12RefreshHeadImage();
        }
        /// <summary>
        /// Runs every frame, but the countdown body only runs on one-second boundaries of CurCount
        /// or when IsRecetCount forces it.
        /// </summary>
        private void Update()
        {
            // Keeps TimeCount one second ahead of real time.
            if (TimeCount <= Time.realtimeSinceStartup)
            {
                TimeCount = Time.realtimeSinceStartup + 1;
            }

            if (IsCount)
            {
                // IsRecetCount is consumed here, so a forced refresh happens exactly once.
                if (CurCount <= Time.realtimeSinceStartup || IsRecetCount)
                {
                    IsRecetCount = false;
                    // The tick plays when the value before the decrement is 11 to 1, which is
                    // while the label goes from (10) to (0). IsTick is cleared when a countdown
                    // ends, so the first pass of the next countdown is silent and turns IsTick
                    // back on.
                    if (1f <= CurTimeCount && CurTimeCount <= 11f && IsTick)
                    {
                        LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(PrisalixEvent.PRISALIX_TICK));
                    }
                    else
                    {
                        if (!IsTick)
                        {
                            IsTick = true;
                        }
                        if (!IsTimer)
                        {
                            IsTimer = true;
                        }
                    }
                    // Only non-negative counts tick. Going from 0 to -1 ends the countdown and
                    // fires ShowNoMoreBetsCue once, and -1 then stays as the idle marker.
                    if (CurTimeCount >= 0)
                    {
                        CurTimeCount--;
                        if (CurTimeCount < 0)
                        {
                            IsCount = false;
                            IsTick = false;
                            UIGame12Root.GetInstance().ShowNoMoreBetsCue();
                        }
                        IsChangeColor = true;
                        CurCount = Time.realtimeSinceStartup + 1;
                    }
                    else
                    {
                        IsChangeColor = false;
                    }
                    // The lower clamp keeps -1 from showing, so the label reads (0) at the end.
                    // CurTimeCount itself keeps the negative marker.
                    float shownCount = Mathf.Clamp(CurTimeCount, 0, CurTimeCount);
                    mDaojishiNumTextH.text = "(" + shownCount + ")";
                    mDaojishiNumTextV.text = "(" + shownCount + ")";



                    // The background band follows the decremented count using the TimeClip borders
                    // 80, 40 and 15.
                    if (IsChangeColor)
                    {
                        Color targetColor = Color.green;
                        float width = 0;
                        // Green band (80 to 41): red rises as time passes. At 60, r = (80-60)/40 =
                        // 0.5, giving (0.5, 1, 0).
                        if (TimeClip[0] >= CurTimeCount && CurTimeCount > TimeClip[1])
                        {
                            targetColor = Color.green;
                            width = 1f * (TimeClip[0] - CurTimeCount) / (TimeClip[0] - TimeClip[1]);
                            targetColor.r = width;
                        }
                        else if (TimeClip[1] >= CurTimeCount && CurTimeCount > TimeClip[2])
                        {
                            // Yellow band (40 to 16): green falls. At 40, g = 1, giving plain
                            // yellow; at 20, g = 1 - 20/25 = 0.2.
                            targetColor = new Color(1, 1, 0);
                            width = 1 - 1f * (TimeClip[1] - CurTimeCount) / (TimeClip[1] - TimeClip[2]);
                            targetColor.g = width;
                        }
                        else
                        {
                            // 15 and below, including -1, is red. So is a count above 80 passed in
                            // through EnableCountdownDisplay, since it matches neither band.
                            targetColor = Color.red;
                        }
                        // IsResultBgImgColor is a one-shot override: the first recolor after a
                        // stop phase uses StartDealingBgImgColor, then the flag is cleared so
                        // later ticks use the band color.
                        mDaojishiVerticalBKGImg.color = IsResultBgImgColor ? StartDealingBgImgColor : targetColor;
                        mDaojishiHorizontalBKGImg.color = IsResultBgImgColor ? StartDealingBgImgColor : targetColor;
                        if (IsResultBgImgColor)
                        {
                            IsResultBgImgColor = false;
                        }
                    }


                }
            }


        }

        /// <summary>
        /// Drops the inspector references and the tween list when the component is destroyed. After
        /// this, StopAllTweens and KillAllTweens cannot iterate the list.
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

        /// <summary>
        /// Behaves the same as SetTitleText. There is no guard on mTitleText.
        /// </summary>
        public void SetTitle(string param1)
        {
            mTitleText.text = param1;
        }

        public void SetTitleText(string param1)
        {
            mTitleText.text = param1;
        }


        /// <summary>
        /// Nothing happens unless both confirm-bet labels exist. _play animates from each label's
        /// current number after _delay seconds; otherwise the formatted value is written directly.
        /// </summary>
        public void SetConfirmBetValue(long _num, bool _play, float _delay = 0)
        {
            if (mConfirmBetTextH && mConfirmBetTextV)
            {
                if (_play)
                {
                    DOCountUp(mConfirmBetTextH, _num, _delay);
                    DOCountUp(mConfirmBetTextV, _num, _delay);
                }
                else
                {
                    mConfirmBetTextH.text = CoinFormatter.MoneyMinus(_num);
                    mConfirmBetTextV.text = CoinFormatter.MoneyMinus(_num);
                }
            }
        }

        /// <summary>
        /// Behaves the same as ResumeCountIfInRange: accepts 80 down to 0 and forces an immediate
        /// tick that resumes counting.
        /// </summary>
        public void ResumeCountIfInClip(int param1)
        {
            if (TimeClip[0] >= param1 && param1 >= TimeClip[3])
            {
                CurTimeCount = param1;
                IsRecetCount = true;
                IsCount = true;
            }
        }

        /// <summary>
        /// 观众本人下注信息
        /// </summary>
        public void SetPlayerInfo(string param1, long param2, bool param3, float param4)
        {
            // The H and V sides are handled independently. A side's number label is only touched
            // when that side's info label also exists.
            if (mPlayerInfoTextH)
            {
                mPlayerInfoTextH.text = param1;

                if (mPlayerNumbTextH)
                {
                    if (param3)
                    {
                        DOCountUp(mPlayerNumbTextH, param2, param4);
                    }
                    else
                    {
                        mPlayerNumbTextH.text = CoinFormatter.MoneyMinus(param2);
                    }
                }
            }

            if (mPlayerInfoTextV)
            {
                mPlayerInfoTextV.text = param1;

                if (mPlayerNumbTextV)
                {
                    if (param3)
                    {
                        DOCountUp(mPlayerNumbTextV, param2, param4);
                    }
                    else
                    {
                        mPlayerNumbTextV.text = CoinFormatter.MoneyMinus(param2);
                    }
                }
            }
        }

        /// <summary>
        /// Behaves the same as SetPlayerInfo.
        /// </summary>
        public void SetPlayerInfoText(string param1, long param2, bool param3, float param4)
        {
            if (mPlayerInfoTextH)
            {
                mPlayerInfoTextH.text = param1;

                if (mPlayerNumbTextH)
                {
                    if (param3)
                    {
                        DOCountUp(mPlayerNumbTextH, param2, param4);
                    }
                    else
                    {
                        mPlayerNumbTextH.text = CoinFormatter.MoneyMinus(param2);
                    }
                }
            }

            if (mPlayerInfoTextV)
            {
                mPlayerInfoTextV.text = param1;

                if (mPlayerNumbTextV)
                {
                    if (param3)
                    {
                        DOCountUp(mPlayerNumbTextV, param2, param4);
                    }
                    else
                    {
                        mPlayerNumbTextV.text = CoinFormatter.MoneyMinus(param2);
                    }
                }
            }
        }

        /// <summary>
        /// Writes the two limits as the compact GameTables format of each, joined by a hyphen, on
        /// whichever H and V labels exist.
        /// </summary>
        public void SetLimitInfo(long param3, long param4)
        {
            if (mLimitInfoTextH)
            {
                mLimitInfoTextH.text = GameTables.FormatCompactCount(param3) + "-" + GameTables.FormatCompactCount(param4);
            }
            if (mLimitInfoTextV)
            {
                mLimitInfoTextV.text = GameTables.FormatCompactCount(param3) + "-" + GameTables.FormatCompactCount(param4);
            }
        }
        /// <summary>
        /// Behaves the same as SetCountPaused.
        /// </summary>
        public void SetCountPausedFlag(bool param)
        {
            IsCount = !param;
        }
        /// <summary>
        /// Writes the localized start caption to both info labels, then EnableCountdownDisplay
        /// starts counting from param1.
        /// </summary>
        public void ShowStartPhase(int state, int param1)
        {
            mDaojishiInfoTextH.text = LMMonoSingleton<LocManager>.GetInstance().GetText(Game7LocKeys.KEY_GAME7_TIME_START);
            mDaojishiInfoTextV.text = LMMonoSingleton<LocManager>.GetInstance().GetText(Game7LocKeys.KEY_GAME7_TIME_START);
            EnableCountdownDisplay(state, param1);
        }

        /// <summary>
        /// Hides every countdown label, including the stop text, and paints both backgrounds with
        /// ResultStatusBgImgColor. IsCount is left as it was.
        /// </summary>
        public void ShowResultPhase()
        {
            mDaojishiVerticalBKGImg.enabled = true;
            mDaojishiHorizontalBKGImg.enabled = true;

            CurTimeCount = -1;
            IsRecetCount = false;

            IsStartDealing = false;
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
        /// Behaves the same as SetLimitInfo.
        /// </summary>
        public void SetLimitRange(long param3, long param4)
        {
            if (mLimitInfoTextH)
            {
                mLimitInfoTextH.text = GameTables.FormatCompactCount(param3) + "-" + GameTables.FormatCompactCount(param4);
            }
            if (mLimitInfoTextV)
            {
                mLimitInfoTextV.text = GameTables.FormatCompactCount(param3) + "-" + GameTables.FormatCompactCount(param4);
            }
        }

        /// <summary>
        /// 刷新玩家总胜利金额文字显示
        /// </summary>
        /// <param name="param"></param>
        public void SetWinLoseAmount(long param = 0)
        {
            // Zero counts as a win and is shown green. Only negative totals are shown red.
            mWinLoseText.text = CoinFormatter.MoneyMinus(param);
            if (param >= 0)
            {
                mWinLoseText.color = Color.green;
            }
            else
            {
                mWinLoseText.color = Color.red;
            }
        }

        /// <summary>
        /// 刷新局数
        /// </summary>
        /// <param name="param2"></param>
        public void SetPeriodLabel(string param2)
        {
            // Each copy is written only when it exists.
            if (mPeriodeTextH)
            {
                mPeriodeTextH.text = param2;
            }
            if (mPeriodeTextV)
            {
                mPeriodeTextV.text = param2;
            }
        }

        /// <summary>
        /// Behaves the same as SetPeriodLabel.
        /// </summary>
        public void SetPeriodText(string param2)
        {
            if (mPeriodeTextH)
            {
                mPeriodeTextH.text = param2;
            }
            if (mPeriodeTextV)
            {
                mPeriodeTextV.text = param2;
            }
        }

        /// <summary>
        /// Writes the localized waiting caption, then starts the countdown from param1 through
        /// EnableCountdownDisplay.
        /// </summary>
        public void ShowWaitPhase(int state, int param1)
        {
            mDaojishiInfoTextH.text = LMMonoSingleton<LocManager>.GetInstance().GetText(Game7LocKeys.KEY_GAME7_TIME_WAITE);
            mDaojishiInfoTextV.text = LMMonoSingleton<LocManager>.GetInstance().GetText(Game7LocKeys.KEY_GAME7_TIME_WAITE);
            EnableCountdownDisplay(state, param1);
        }

        /// <summary>
        /// 倒计时
        /// </summary>
        /// <param name="state">游戏状态</param>
        /// <param name="_Count">倒计时</param>
        public void EnableCountdownDisplay(int state, int _Count)
        {
            // Clears the dealing-banner timing and makes the countdown due on the next frame.
            // IsResultBgImgColor is not reset, so a flag left set by a stop phase still turns the
            // first recolor into StartDealingBgImgColor.
            CountForDealingSHow = 0;
            IsStartDealing = false;


            CurCount = Time.realtimeSinceStartup;
            IsCount = true;
            CurTimeCount = _Count;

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
        /// Behaves the same as StopAllTweens: tweens are killed without completing and the list is
        /// emptied.
        /// </summary>
        public void KillAllTweens()
        {
            print("text info stop tween now");
            for (int i = 0; i < TweenerLst.Count; i++)
            {
                if (TweenerLst[i] != null)
                {
                    TweenerLst[i].Kill(false);
                }
            }
            TweenerLst.Clear();
        }
        
    }
}
