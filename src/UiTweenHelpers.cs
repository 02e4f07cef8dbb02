/*
 * Holds shared timing, scale and color values for slot-style UI effects, plus static helpers that
 * use them. Extension methods build DOTween tweeners that count a number up on a Text or
 * image-number component, spin a RectTransform one full turn, or pulse a Text's scale, and return
 * them so the caller can chain callbacks or kill them. Other helpers open a bank page by platform,
 * lift particle renderers above a canvas, format numbers with two decimals, and keep sound and
 * music switches in PlayerPrefs. The setters store the switch before asking the SoundManager
 * singleton to refresh.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using Lorvivio;
internal static class UiTweenHelpers
{
    internal static readonly float DefaultShakeStrength = 10f;

    internal static readonly int MaxCoinCount = 100;

    internal static readonly string[] bellsColorNames = new string[] { "White", "Red", "Black", "Blue", "Yellow" };

    internal static readonly float DefaultPulseScale = 2f;

    internal static readonly int BonusThreshold = 5000;

    internal static readonly int BonusStepCount = 10;

    internal static readonly float FlashDuration = 8f;

    internal static readonly float HighlightScale = 1.5f;

    internal static readonly float RollDelay = 4f;

    internal static readonly float ReelSpinSpeed = 1f;

    internal static readonly float ReelStopScale = 1.5f;

    internal static readonly float ReelStopDelay = 0.5f;

    internal static readonly float WinPopupScale = 2f;

    internal static readonly float WinPopupDelay = 1.5f;

    internal static readonly int ReelCount = 5;

    internal static readonly float ReelSpinDuration = 3f;

    internal static readonly float ReelStepInterval = 0.1f;

    internal static readonly float SymbolBounceScale = 1.5f;

    internal static readonly float SymbolBounceDelay = 0.5f;

    internal static readonly float SymbolFadeAlpha = 0.3f;

    internal static readonly float SymbolFadeDelay = 0.5f;

    internal static readonly int PayLineCount = 10;

    internal static readonly float PayLineSpeed = 1f;

    internal static readonly float PayLineDuration = 3f;

    internal static readonly float CoinFlyInterval = 0.2f;

    internal static readonly float CoinFlyDelay = 0.2f;

    internal static readonly float CoinFlyDistance = 6.5f;

    internal static readonly float CoinFlyScale = 0.3f;

    internal static readonly float CoinFlyJitter = 0.05f;

    internal static readonly float CounterEaseTime = 0.6f;

    internal static readonly float SpinRotationDuration = 1f;

    internal static readonly float SpinRotationDelay = 1f;

    internal static readonly float BannerShowDuration = 3f;

    internal static readonly float BannerHeight = 20f;

    internal static readonly float BannerFadeDuration = 1f;

    internal static readonly float BannerScaleDuration = 2f;

    internal static readonly float BannerHoldDuration = 5f;

    internal static readonly float JackpotShowDuration = 1f;

    internal static readonly float JackpotPulseDelay = 0.5f;

    internal static readonly float JackpotPulseScale = 2f;

    internal static readonly float JackpotScaleDuration = 2f;

    internal static readonly float JackpotFadeDelay = 0.5f;

    internal static readonly float JackpotHoldDuration = 8f;

    /// <summary>
    /// Five heights that rise to a peak in the middle entry and fall back to zero at both ends.
    /// </summary>
    internal static readonly float[] BurstHeightsSmall = new float[]
    {
        0f,
        60f,
        75f,
        60f,
        0f
    };

    /// <summary>
    /// Each entry is twice the matching entry of BurstHeightsSmall.
    /// </summary>
    internal static readonly float[] BurstHeightsLarge = new float[]
    {
        0f,
        120f,
        150f,
        120f,
        0f
    };

    internal static readonly float BurstDuration = 3f;

    internal static readonly float BurstDelay = 1f;

    internal static readonly float BurstFadeAlpha = 0.7f;

    internal static readonly float PasserWindowRotae_Time = 600f;

    internal static readonly float MaxWinScale = 2f;

    internal static readonly float MaxWinDuration = 4f;

    internal static readonly float ShortTweenDuration = 0.25f;

    internal static readonly float LongTweenDuration = 3f;

    internal static readonly float CountTweenDuration = 2f;

    internal static readonly float PulseDuration = 1f;

    internal static readonly float PulseMinScale = 0.9f;

    internal static readonly float PulseMaxScale = 1.5f;

    internal static readonly float ShakeScale = 1.5f;

    internal static readonly float ShakeDuration = 3f;

    /// <summary>
    /// The three-argument Color constructor leaves alpha at 1, so all nine glow colors are fully
    /// opaque.
    /// </summary>
    internal static readonly UnityEngine.Color[] GlowColors = new UnityEngine.Color[]
        {
            new UnityEngine.Color(1f, 0f, 1f),
            new UnityEngine.Color(1f, 0.5f, 1f),
            new UnityEngine.Color(1f, 1f, 0f),
            new UnityEngine.Color(1f, 1f, 0.5f),
            new UnityEngine.Color(0f, 0.5f, 1f),
            new UnityEngine.Color(0f, 1f, 1f),
            new UnityEngine.Color(0f, 1f, 0f),
            new UnityEngine.Color(0f, 1f, 0.5f),
            new UnityEngine.Color(1f, 0.5f, 0.5f)
        };

    /// <summary>
    /// 显示目标游戏窗口.
    /// </summary>
    /// <param name="bNeedShowOption">是否显示选项页面.</param>
    internal static void OpenBankPage(bool bNeedShowOption)
    {
        // Builds whose identifier differs from the live id, and every Windows player build, get
        // the vertical store page; only the live id on other platforms gets the Gartaro page.
        if (Application.identifier != LoginManager.NORMAL_APP_LIVE_ID || Application.platform == RuntimePlatform.WindowsPlayer)
        {
            // 转盘-竖版源码.
            GameObject go = PageManager.OpenPage(PageManager.StorePageAltPath(), false);
            // If the page fails to open or lacks the expected component, nothing happens and no
            // error is logged.
            if (null != go)
            {
                UIBankPageForVertical page = go.GetComponent<UIBankPageForVertical>();
                if (null != page)
                {
                    page.OpenBankPage(bNeedShowOption, true, string.Empty, false);
                }
            }
        }
        else
        {
            // 转盘-横版自研.
            GameObject go = PageManager.OpenPage(PageManager.BankPageGartaroAltPath(), false);
            if (null != go)
            {
                UIBankGartaroPage page = go.GetComponent<UIBankGartaroPage>();
                if (null != page)
                {
                    page.OpenBankPage(bNeedShowOption, true, string.Empty);
                }
            }
        }
    }

    /// <summary>
    /// 跳动金额的增量动画流程.
    /// </summary>
    /// <param name="textTarget">目标文本组件.</param>
    /// <param name="each_moneyTargetAdd">起始金额.</param>
    /// <param name="moneyTarget">目标金额.</param>
    /// <param name="eachJumpDuration">是否使用较长的跳动时间.</param>
    /// <returns>动画流程.</returns>
    internal static Tweener TweenTextValue(this Text textTarget, long each_moneyTargetAdd, long moneyTarget, bool eachJumpDuration = false)
    {
        // The flag only picks the duration: true gives LongTweenDuration (3 s), false gives
        // ShortTweenDuration (0.25 s).
        float jumpTime = eachJumpDuration ? LongTweenDuration : ShortTweenDuration;
        // Uses DOTween's float setter overload, so both long bounds are converted to float and the
        // callback gets the current in-between value each update.
        Tweener tween = DOTween.To((value) =>
        {
            // Floor before the cast keeps the shown amount at or below the tweened value: 1234.7
            // shows as 1234 and -3.2 as -4.
            long valueResult = (long)Mathf.Floor(value);
            textTarget.text = CoinFormatter.MoneyMinus(valueResult);
        }, each_moneyTargetAdd, moneyTarget, jumpTime);
        return tween;
    }

    /// <summary>
    /// 跳动金额的增量动画流程 - 顶部展示区域的动态数字跳动.
    /// </summary>
    /// <param name="textTarget">目标文本组件.</param>
    /// <param name="each_moneyTargetAdd">起始金额.</param>
    /// <param name="moneyTarget">目标金额.</param>
    /// <returns>动画流程.</returns>
    internal static Tweener TweenTextCount(this Text textTarget, long each_moneyTargetAdd, long moneyTarget)
    {
        // Works like TweenTextValue with a fixed CountTweenDuration (2 s), but also resizes a
        // background image on every update to fit the growing number.
        Tweener tween = DOTween.To((value) =>
        {
            long valueResult = (long)Mathf.Floor(value);
            textTarget.text = CoinFormatter.MoneyMinus(valueResult);

            // 重置数值容器大小.
            try
            {
                Text txt = textTarget.GetComponent<Text>();
                // Looks for a sibling named "image_text_bkg" under the text's parent. A missing
                // parent or child throws, the catch below logs it, and the number keeps updating.
                RectTransform rect_bkg = textTarget.transform.parent.Find("image_text_bkg").GetComponent<RectTransform>();
                // The background is 100 units wider than the text's preferred width and exactly as
                // tall: a preferred width of 240 gives 340.
                rect_bkg.sizeDelta = new Vector2(txt.preferredWidth + 100f, txt.preferredHeight);
            }
            catch (System.Exception e)
            {
                Debug.LogError("Can't find free game total win text parent. " + e.Message);
            }
        }, each_moneyTargetAdd, moneyTarget, CountTweenDuration);
        return tween;
    }

    /// <summary>
    /// 跳动金额的增量动画流程 - 图片数字的动态数字跳动.
    /// </summary>
    /// <param name="textTarget">目标图片数字组件.</param>
    /// <param name="each_moneyTargetAdd">起始金额.</param>
    /// <param name="moneyTarget">目标金额.</param>
    /// <param name="showTime">跳动时间.</param>
    /// <returns>动画流程.</returns>
    internal static Tweener TweenImageNumber(this UIGame18ImageNumberText textTarget, long each_moneyTargetAdd, long moneyTarget, float showTime)
    {
        // Uses the long overload, so no float rounding happens. The getter always returns the
        // start amount, which DOTween reads as the starting value.
        Tweener tween = DOTween.To(
            getter: delegate ()
            {
                return (each_moneyTargetAdd);
            },
            setter: delegate (long target)
            {
                // Writes the raw digits with no coin formatting: counting 0 to 500 shows "0" up to
                // "500".
                textTarget.text = target.ToString();
            },
            endValue: moneyTarget,
            duration: showTime);
        return tween;
    }

    /// <summary>
    /// 给相对坐标轴转动添加动画效果.
    /// </summary>
    /// <param name="targetTransform">动画目标.</param>
    /// <param name="endFunction">动画执行完后要执行的事件</param>
    /// <returns>动画流程.</returns>
    internal static Tweener SpinRectTransform(this RectTransform targetTransform, System.Action endFunction = null)
    {
        // Drives the z angle from 0 to -360 over SpinRotationDuration (1 s), which is exactly one
        // full turn.
        Tweener tween = DOTween.To((value) =>
        {
            targetTransform.localRotation = Quaternion.Euler(new Vector3(0, 0, value));
        }, 0f, -360f, SpinRotationDuration)
        .OnComplete(() =>
        {
            // Sets the angle back to 0, which looks the same as -360, so the next spin starts from
            // a clean value. This and endFunction run only on completion, so killing the tween
            // first skips both.
            targetTransform.localRotation = Quaternion.Euler(new Vector3(0, 0, 0));
            if (null != endFunction)
            {
                endFunction();
            }
        });
        return tween;
    }

    internal static Tweener PulseTextScaleBy(this Text textTarget, float scaleRate)
    {
        Tweener tween;
        // Scales to the absolute value scaleRate, not relative to the current scale. A loop count
        // of 1 plays the tween once and leaves the text at scaleRate.
        tween = textTarget.transform.DOScale(scaleRate, UiTweenHelpers.PulseDuration).SetLoops(1, LoopType.Yoyo);
        return tween;
    }

    internal static long DoubleToLong(this double value)
    {
        long result = 0L;
        // The cast drops the fraction toward zero: 2.9 gives 2 and -2.9 gives -2.
        result = (long)value;
        return result;
    }

    internal static void SetParticleSortingOrder(this ParticleSystem particle, Canvas canvas)
    {
        // A null canvas leaves every renderer unchanged.
        if (null != canvas)
        {
            Renderer[] renderers = particle.GetComponentsInChildren<Renderer>(true);
            // Needs at least two renderers. The first one found is never changed, and the second
            // sets the base order.
            if (null != renderers && renderers.Length > 1)
            {
                int canvasOrder = canvas.sortingOrder;
                int baseOrder = renderers[1].sortingOrder;
                for (int i = 1; i < renderers.Length; i++)
                {
                    // Shifts every renderer from the second on so the second lands at canvasOrder
                    // + 1 and the rest keep their spacing: with canvas 10 and orders 5 and 7, they
                    // become 11 and 13.
                    renderers[i].sortingOrder = renderers[i].sortingOrder - baseOrder + canvasOrder + 1;
                }
            }
        }
    }

    internal static string DoubleToTwoDecimalString(this double value)
    {
        // "N2" uses the current culture, with group separators and two decimals: 1234.5 gives
        // "1,234.50" under en-US.
        return value.ToString("N2");
    }

    internal static string FloatToTwoDecimalString(this float value)
    {
        // Same format as DoubleToTwoDecimalString, applied to a float.
        return value.ToString("N2");
    }

    internal static void ApplySoundSetting(bool bPlaySound)
    {
        // The switch is stored as 1 for on and 0 for off, the form IsSoundDisabled reads back.
        int iPlaySound = bPlaySound ? 1 : 0;
        PlayerPrefs.SetInt(PlayerPrefKeys.SettingSoundKey, iPlaySound);
        LMMonoSingleton<SoundManager>.GetInstance().RefreshSoundSetting();
    }

    internal static bool IsSoundDisabled()
    {
        // A missing key falls back to 0, so sound counts as disabled until ApplySoundSetting(true)
        // has stored 1. Any stored value of 0 or less also counts as disabled.
        int spinSound = PlayerPrefs.GetInt(PlayerPrefKeys.SettingSoundKey, 0);
        bool play_if_0 = spinSound <= 0;
        return play_if_0;
    }

    internal static void ApplyMusicSetting(bool bPlay)
    {
        int isPlayMusic = (bPlay) ? 1 : 0;
        // Stored as 1 or 0 before the refresh call, so the new value is already saved when the
        // refresh is asked for.
        PlayerPrefs.SetInt(PlayerPrefKeys.SettingMusicKey, isPlayMusic);
        LMMonoSingleton<SoundManager>.GetInstance().RefreshMusicSetting();
    }

    internal static bool IsMusicOff()
    {
        // A missing key reads as 0, so IsMusicOff returns true until ApplyMusicSetting(true) has
        // run.
        int isMusic = PlayerPrefs.GetInt(PlayerPrefKeys.SettingMusicKey, 0);
        bool bMusic_if_0 = isMusic <= 0;
        return bMusic_if_0;
    }

}
