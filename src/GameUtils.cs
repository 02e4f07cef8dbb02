/*
 * Shared helpers for game UI: number formatting, tuning constants, DOTween animations for spinning
 * transforms and counting numbers in text, opening the bank or store page, and lining up particle
 * renderers with a canvas. The tween helpers return the Tweener without extra settings so callers
 * can chain or kill it. Counting tweens animate a float or long and write each frame's value into
 * the text through a setter closure. The other helpers act right away when called and keep no
 * state.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using Lorvivio;

static class GameUtils
{
    /// <summary>
    /// Formats with two decimals and group separators in the current culture, so 1234.567f gives
    /// "1,234.57" under en-US.
    /// </summary>
    internal static string FormatFloatValue(this float a) { return a.ToString("N2"); }
    internal static string FormatDouble(this double a) { return a.ToString("N2"); }
    /// <summary>
    /// The cast truncates toward zero, so 2.9 gives 2 and -2.9 gives -2.
    /// </summary>
    internal static long ToLongTruncated(this double a) { long p = 0; p = (long)a; return p; }
    internal static readonly int MaxPercent = 100;
    internal static readonly int LargeThreshold = 10000;
    internal static readonly int MediumThreshold = 50;
    internal static readonly string[] ColorNames = { "White", "Red", "Black", "Blue", "Yellow" };

    internal static readonly float BaseSpeed = 10f;
    internal static readonly float ShortDuration = 2f;
    internal static readonly float ScaleMax = 8f;
    internal static readonly float PopScale = 1.5f;
    internal static readonly float FadeTime = 4f;
    internal static readonly float UnitScale = 1f;
    internal static readonly float HighlightScale = 1.5f;
    internal static readonly float HalfDuration = 0.5f;
    internal static readonly float RotateDuration = 3f;
    internal static readonly float BounceScale = 1.5f;
    internal static readonly int CountLimit = 5;
    internal static readonly float ShakeDuration = 3f;
    internal static readonly float ShakeStrength = 0.1f;
    internal static readonly float PunchScale = 1.5f;
    internal static readonly float ShortFade = 0.5f;
    internal static readonly float TinyDelay = 0.3f;
    internal static readonly float MidDelay = 0.5f;
    internal static readonly int RepeatCount = 10;
    internal static readonly float OneSecond = 1f;
    internal static readonly float ThreeSeconds = 3f;
    internal static readonly float FastDelay = 0.2f;
    internal static readonly float FastFade = 0.2f;
    internal static readonly float LongDelay = 6.5f;
    internal static readonly float SlowStep = 0.3f;
    internal static readonly float MinStep = 0.05f;
    internal static readonly float MidStep = 0.6f;
    internal static readonly float SpinDuration = 1.0f;
    internal static readonly float DefaultAlpha = 1f;
    internal static readonly float DefaultWeight = 1f;
    internal static readonly float WaitTime = 20f;
    internal static readonly float UnitDelay = 1f;
    internal static readonly float DoubleScale = 2f;
    internal static readonly float FiveSeconds = 5f;
    internal static readonly float BaseMultiplier = 1f;
    internal static readonly float HalfMultiplier = 0.5f;
    internal static readonly float DoubleDelay = 2f;
    internal static readonly float DoubleFade = 2f;
    internal static readonly float HalfFade = 0.5f;
    internal static readonly float EightUnits = 8f;
    /// <summary>
    /// Both arrays have five entries that rise to a peak in the middle and return to zero, and
    /// every High entry is twice the matching Low entry.
    /// </summary>
    internal static readonly float[] ArcAnglesLow = { 0, 60, 75, 60, 0 };
    internal static readonly float[] ArcAnglesHigh = { 0, 120, 150, 120, 0 };
    internal static readonly float TripleStep = 3f;
    internal static readonly float NormalSpeed = 1f;
    internal static readonly float SlowFactor = 0.7f;
    internal static readonly float LargeDistance = 600f;
    internal static readonly float TwoUnits = 2f;
    internal static readonly float FourUnits = 4f;
    internal static readonly float QuarterDuration = 0.25f;
    internal static readonly float SlowDuration = 3f;
    internal static readonly float TextTweenDuration = 2f;
    internal static readonly float PulseScale = 1f;
    internal static readonly float NinetyPercent = 0.9f;
    internal static readonly float ExtraScale = 1.5f;
    internal static readonly float AltScale = 1.5f;
    internal static readonly float ExtraDuration = 3f;
    /// <summary>
    /// Nine colour entries, each built from red, green and blue with alpha left at its default of
    /// 1.
    /// </summary>
    internal static readonly Color[] PaletteColors = {
		new Color(1.0f, 0,1.0f),
        new Color(1.0f, 0.5f, 1f),
        new Color(1.0f, 1.0f, 0f),
        new Color(1.0f, 1.0f, 0.5f),
        new Color(0f, 0.5f, 1.0f),
        new Color(0f, 1f, 1f),
        new Color(0f, 1f, 0f),
        new Color(0f, 1, 0.5f),
        new Color(1f, 0.5f, 0.5f),
    };
    /// <summary>
    /// Spins the transform one full turn clockwise, from 0 to -360 degrees on z, over SpinDuration
    /// seconds.
    /// </summary>
    internal static DG.Tweening.Tweener SpinRectTransformExtension(this RectTransform a, System.Action b = null)
    {
        return DOTween.To(value =>
        {
            a.localRotation = Quaternion.Euler(new Vector3(0f, 0f, value));
        }, 0, -360, SpinDuration
        ).OnComplete(() =>
        {
            // Resets to exactly zero after the spin, since -360 looks the same but leaves a
            // non-zero angle stored, and then runs the optional callback.
            a.localRotation = Quaternion.Euler(new Vector3(0f, 0f, 0f));
            if (b != null)
            {
                b();
            }
        });
    }
    /// <summary>
    /// Counts the text from b to c over TextTweenDuration seconds as a float tween.
    /// </summary>
    internal static DG.Tweening.Tweener TweenTextNumberShort(this Text a, long b, long c)
    {
        return DOTween.To(value =>
        {
            // Flooring makes the shown value step in whole units, so 12.7 displays as 12.
            long count = (long)Mathf.Floor(value);
            a.text = CoinFormatter.MoneyMinus(count);
            // 适当时候调整父文本框的大小
            try
            {
                // Resizes the sibling background to fit the new text plus 100 units of width on
                // each update, and if it is missing the error is only logged so the count keeps
                // running.
                a.transform.parent.Find("image_text_bkg").GetComponent<RectTransform>().sizeDelta = new Vector2(a.preferredWidth + 100, a.preferredHeight);
            }
            catch (System.Exception ex)
            {
                UnityEngine.Debug.LogError("Can't find free game total win text parent. " + ex.Message);
            }
        },
        b, c, TextTweenDuration);
    }
    /// <summary>
    /// Tweens a long from b to c over d seconds; the getter is read to fetch the start value.
    /// </summary>
    internal static DG.Tweening.Tweener TweenImageNumberExtension(this UIGame18ImageNumberText a, long b, long c, float d)
    {
        return DOTween.To(() =>
        {
            return b;
        }, newValue =>
        {
            a.text = newValue.ToString();
        }, c, d);
    }
    /// <summary>
    /// Scales the text's transform to b over PulseScale seconds.
    /// </summary>
    internal static DG.Tweening.Tweener PulseTextScale(this Text a, float b) { return a.transform.DOScale(b, PulseScale).SetLoops(1, LoopType.Yoyo); }
    /// <summary>
    /// Passing d as true selects the slow three-second count, and false selects the quarter-second
    /// count.
    /// </summary>
    internal static DG.Tweening.Tweener TweenTextNumberExtension(this Text a, long b, long c, bool d = false)
    {
        return DOTween.To(value =>
        {
            long count = (long)Mathf.Floor(value);
            a.text = CoinFormatter.MoneyMinus(count);
        },
        (float)b, (float)c, d ? SlowDuration : QuarterDuration);
    }
    /// <summary>
    /// Both branches pass a on unchanged, together with true and an empty string.
    /// </summary>
    internal static void OpenBankPage(bool a)
    {
        // Any app identifier other than the normal live one, or a Windows player build, uses the
        // store page. Only the normal live app on other platforms uses the Gartaro bank page.
        if (Application.identifier != LoginManager.NORMAL_APP_LIVE_ID || Application.platform == RuntimePlatform.WindowsPlayer)
        {
            GameObject UIBankPageActiveObject = PageManager.OpenPage(PageManager.StorePageAltPath());
            // If the page does not open, or it lacks the expected component, nothing happens and
            // no error is raised.
            if (UIBankPageActiveObject != null)
            {
                UIBankPageForVertical UIBankPageForVerticalObj = UIBankPageActiveObject.GetComponent<UIBankPageForVertical>();
                if (UIBankPageForVerticalObj != null)
                {
                    UIBankPageForVerticalObj.OpenBankPage(a, true, string.Empty);
                }
            }
        }
        else
        {
            GameObject UIBankPageActiveObject = PageManager.OpenPage(PageManager.BankPageGartaroAltPath());
            if (UIBankPageActiveObject != null)
            {
                UIBankGartaroPage UIBankPageForVertical_GartaroObj = UIBankPageActiveObject.GetComponent<UIBankGartaroPage>();
                if (UIBankPageForVertical_GartaroObj != null)
                {
                    UIBankPageForVertical_GartaroObj.OpenBankPage(a, true, string.Empty);
                }
            }
        }
    }

    /// <summary>
    /// Does nothing when the canvas is null or fewer than two renderers are found.
    /// </summary>
    internal static void SetParticleSortingOrder(this ParticleSystem a, Canvas b)
    {
        if (b != null)
        {
            // Passing true also collects renderers on inactive children.
            Renderer[] rds = a.GetComponentsInChildren<Renderer>(true);
            if (rds != null && rds.Length > 1)
            {
                int tosort = b.sortingOrder;
                // Renderer 1 is the reference, and renderer 0 is left unchanged.
                int originSort = rds[1].sortingOrder;

                for (int i = 1; i < rds.Length; i++)
                {
                    // Shifts each renderer so that renderer 1 lands just above the canvas and the
                    // others keep their gaps. With canvas order 10 and renderers at 5 and 7, they
                    // become 11 and 13.
                    rds[i].sortingOrder = rds[i].sortingOrder - originSort + tosort + 1;
                }
            }
        }
    }
}
