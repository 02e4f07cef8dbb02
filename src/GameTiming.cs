/*
 * Holds shared read-only tables and timing constants, plus helpers for UI effects. The helpers
 * drive DOTween tweens on UI Text and RectTransform objects, open a bank page chosen by app
 * identifier and platform, and shift particle renderer sorting orders above a canvas. The tween
 * helpers return their Tweener so callers can chain or kill it. The counter helpers write the
 * formatted whole number on every tween update.
 */
using System;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using System.Runtime.CompilerServices;

static class GameTiming
{
    /// <summary>
    /// Each of the 31 rows has five entries, the same length as ReelCount. Every row except the
    /// first uses only the values 0, 1 and 2.
    /// </summary>
    internal static readonly int[][] LinePatterns = new int[][]
    {
        new int[] { 7, 7, 7, 7, 7 },
        new int[] { 1, 1, 1, 1, 1 },
        new int[] { 2, 2, 2, 2, 2 },
        new int[] { 0, 0, 0, 0, 0 },
        new int[] { 2, 1, 0, 1, 2 },
        new int[] { 0, 1, 2, 1, 0 },
        new int[] { 2, 2, 1, 0, 0 },
        new int[] { 0, 0, 1, 2, 2 },
        new int[] { 1, 2, 1, 0, 1 },
        new int[] { 1, 0, 1, 2, 1 },
        new int[] { 2, 1, 1, 1, 0 },
        new int[] { 0, 1, 1, 1, 2 },
        new int[] { 1, 2, 2, 1, 0 },
        new int[] { 1, 0, 0, 1, 2 },
        new int[] { 1, 1, 2, 1, 0 },
        new int[] { 1, 1, 0, 1, 2 },
        new int[] { 2, 2, 1, 0, 1 },
        new int[] { 0, 0, 1, 2, 1 },
        new int[] { 1, 2, 1, 0, 0 },
        new int[] { 1, 0, 1, 2, 2 },
        new int[] { 2, 2, 2, 1, 0 },
        new int[] { 0, 0, 0, 1, 2 },
        new int[] { 2, 1, 0, 0, 0 },
        new int[] { 0, 1, 2, 2, 2 },
        new int[] { 2, 1, 2, 1, 2 },
        new int[] { 0, 1, 0, 1, 0 },
        new int[] { 2, 1, 1, 1, 2 },
        new int[] { 0, 1, 1, 1, 0 },
        new int[] { 1, 2, 2, 2, 1 },
        new int[] { 1, 0, 0, 0, 1 },
        new int[] { 2, 1, 2, 1, 0 }
    };
    internal static readonly float ScrollSpeed = 10f;
    internal static readonly float FadeDuration = 2f;
    internal static readonly int ReelCount = 5;
    internal static readonly float StopDelay = 3f;
    internal static readonly float ShortDelay = 0.1f;
    internal static readonly float MediumDelay = 1.5f;
    internal static readonly float HalfDelay = 0.5f;
    internal static readonly float SmallDelay = 0.3f;
    internal static readonly float FadeInTime = 0.5f;
    internal static readonly int MaxRepeats = 10;
    internal static readonly float UnitScale = 1f;
    internal static readonly float HoldTime = 3f;
    internal static readonly float BlinkInterval = 0.2f;
    internal static readonly float TickInterval = 0.2f;
    internal static readonly float WinDisplayTime = 6.5f;
    internal static readonly float ScaleDuration = 0.3f;
    internal static readonly float JitterAmount = 0.05f;
    internal static readonly float PulseDuration = 0.6f;
    internal static readonly float SpinDuration = 1f;
    internal static readonly float ReelStopTime = 1f;
    internal static readonly float BounceDuration = 1f;
    internal static readonly float MaxSpeed = 20f;
    internal static readonly float ZoomScale = 1f;
    internal static readonly float DoubleSpeed = 2f;
    internal static readonly float CountdownSeconds = 5f;
    internal static readonly float HalfSpeed = 0.5f;
    internal static readonly float IdleDelay = 1f;
    internal static readonly float ShakeDuration = 0.5f;
    internal static readonly float FlashRate = 2f;
    internal static readonly float ExpandScale = 2f;
    internal static readonly float CollapseTime = 0.5f;
    /// <summary>
    /// Both arrays rise to a peak and fall back symmetrically, and each RotationTargets entry is
    /// exactly twice the matching RotationSteps entry.
    /// </summary>
    internal static readonly float[] RotationSteps = new float[] { 0f, 60f, 75f, 60f, 0f };
    internal static readonly float[] RotationTargets = new float[] { 0f, 120f, 150f, 120f, 0f };
    internal static readonly float RepeatInterval = 3f;
    internal static readonly float MinScale = 1f;
    internal static readonly float DimAlpha = 0.7f;
    internal static readonly float StepCount = 2f;
    internal static readonly float SlowFactor = 4f;
    internal static readonly float ShortTween = 0.25f;
    internal static readonly float LongTween = 3f;
    internal static readonly float CounterDuration = 2f;
    internal static readonly float PunchScale = 1f;
    internal static readonly float ReleaseScale = 0.9f;
    internal static readonly float LoopDelay = 1.5f;
    internal static readonly float HoldDelay = 1.5f;
    internal static readonly float FadeOutTime = 3f;
    /// <summary>
    /// These nine colors use the three-argument Color constructor, so alpha is 1 for every entry.
    /// </summary>
    internal static readonly Color[] HighlightColors = new Color[]
    {
        new Color(1f, 0f, 1f),
        new Color(1f, 0.5f, 1f),
        new Color(1f, 1f, 0f),
        new Color(1f, 1f, 0.5f),
        new Color(0f, 0.5f, 1f),
        new Color(0f, 1f, 1f),
        new Color(0f, 1f, 0f),
        new Color(0f, 1f, 0.5f),
        new Color(1f, 0.5f, 0.5f)
    };

    public static DG.Tweening.Tweener AnimateTextCounterExt(this Text text, long preNumber, long lastNumber, bool moneyLab = false)
    {
        // The count runs for 3 seconds when moneyLab is set and for 0.25 seconds otherwise.
        float _time = moneyLab ? LongTween : ShortTween;
        // The tween interpolates a float from preNumber to lastNumber, and the setter runs on each
        // update with the current value.
        Tweener tween = DOTween.To(delegate (float x)
        {
            // Flooring keeps the label on whole numbers. For example, an interpolated 12.7 is
            // displayed as 12.
            var roundNumeber = Mathf.Floor(x);
            text.text = CoinFormatter.MoneyMinus((long)roundNumeber);
        }, preNumber, lastNumber, _time);

        return tween;
    }

    /// <summary>
    /// Works like AnimateTextCounterExt but uses a fixed CounterDuration of 2 seconds. It also
    /// resizes a sibling background image to fit the text as it counts.
    /// </summary>
    public static Tweener CountWinText(this Text text, long preNumber, long lastNumber)
    {
        Tweener tween = DOTween.To(delegate (float x)
        {
            var roundNumeber = Mathf.Floor(x);
            text.text = CoinFormatter.MoneyMinus((long)roundNumeber);

            try
            {
                // The background takes the text's preferred width plus 100 units, and its height
                // matches the text, so it grows as digits are added. If the parent has no child
                // with that name, Find returns null and the exception is logged on every update.
                // The number label was already set before this step, so it keeps counting.
                text.transform.parent.Find("image_text_bkg").GetComponent<RectTransform>().sizeDelta = new Vector2(text.preferredWidth + 100f,text.preferredHeight);
            }
            catch(Exception e)
            {
                Debug.LogError("Can't find free game total win text parent. " + e.Message);
            }
        }, preNumber, lastNumber, CounterDuration);
        return tween;
    }

    public static Tweener SpinRectWithCallback(this RectTransform target, Action onComplete = null)
    {
        // Rotates around z from 0 to -360 degrees over SpinDuration (1 second), which makes one
        // full clockwise turn.
        return DOTween.To(delegate (float x)
        {
            target.localRotation = Quaternion.Euler(new Vector3(0f, 0f, x));
        }, 0, -360f, SpinDuration).OnComplete(delegate
        {
            // The rotation is snapped back to zero before the optional callback runs. The callback
            // fires only if the tween completes, not if it is killed first.
            target.localRotation = Quaternion.Euler(new Vector3(0f, 0f, 0f));
            if (onComplete != null)
            {
                onComplete();
            }
        });
    }

    /// <summary>
    /// The cast truncates toward zero, so 3.9 becomes 3 and -3.9 becomes -3.
    /// </summary>
    public static long TruncateToLongExt(this double number)
    {
        long _tmp = 0;
        _tmp = (long)(number);
        return _tmp;
    }

    public static void OpenBankPage(bool isSlow)
    {
        // The vertical store page is used when the identifier differs from NORMAL_APP_LIVE_ID or
        // when running as a Windows player. Otherwise the other bank page is opened. In either
        // branch, a null page or a missing component leaves nothing opened on the page.
        if (Application.identifier != LoginManager.NORMAL_APP_LIVE_ID || (Application.platform == RuntimePlatform.WindowsPlayer))
        {
            GameObject BankPageGo = PageManager.OpenPage(PageManager.StorePageAltPath(), false);
            if (BankPageGo != null)
            {
                UIBankPageForVertical uibank = BankPageGo.GetComponent<UIBankPageForVertical>();
                if (null != uibank)
                {
                    uibank.OpenBankPage(isSlow, true, string.Empty, false);
                }
            }
        }
        else
        {
            GameObject BankPageGo = PageManager.OpenPage(PageManager.BankPageGartaroAltPath(), false);
            if (BankPageGo != null)
            {
                UIBankWlunixPage uibank = BankPageGo.GetComponent<UIBankWlunixPage>();
                if(null != uibank)
                {
                    uibank.OpenBankPage(isSlow, true, string.Empty);
                }
            }

        }
    }

    public static Tweener PulseTextScale(this Text self, float displayTime)
    {
        // DOScale takes the end scale first and the duration second, so displayTime is the target
        // scale and PunchScale (1 second) is the duration. With a loop count of one, the scale
        // stays at the end value.
        Tweener tweener = self.transform.DOScale(displayTime, PunchScale).SetLoops(1, LoopType.Yoyo);
        return tweener;
    }

    public static void SortParticleRenderersAbove(this ParticleSystem particle, Canvas canvas)
    {
        if (canvas != null)
        {
            // The true argument includes renderers on inactive children.
            var renders = particle.GetComponentsInChildren<Renderer>(true);
            // At least two renderers are required, and the renderer at index 0 is never changed.
            if (renders != null && renders.Length > 1)
            {
                var order = canvas.sortingOrder;
                var foreOrderLayer = renders[1].sortingOrder;
                for (int i = 1; i < renders.Length; ++i)
                {
                    // Every renderer from index 1 onward is shifted so that renderer 1 lands at
                    // the canvas order plus one, keeping relative gaps. For example, with a canvas
                    // order of 10 and renderer orders of 5 and 7, the new orders are 11 and 13.
                    renders[i].sortingOrder = renders[i].sortingOrder - foreOrderLayer + order + 1;
                }
            }

        }
    }
}
