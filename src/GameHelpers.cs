/*
 * Static helpers shared by UI and game code: tuning constants and tables, "N2" number formatting,
 * truncation of doubles to long, DOTween tweens that count numbers into text or spin a
 * RectTransform, a music on/off flag stored in PlayerPrefs, opening a bank or store page, and
 * re-basing particle renderer sorting orders onto a canvas. Many helpers come in pairs, a plain
 * static form and an extension form with identical bodies, so a change to one should be mirrored
 * in its twin. Each tween method returns its Tweener so callers can chain settings, callbacks or
 * kill it.
 */
using System;
using DG.Tweening;
using DG.Tweening.Core;
using Lorvivio;
using UnityEngine;
using UnityEngine.UI;

internal static class GameHelpers
{
	/// <summary>
	/// Where the shown helpers pass these values to DOTween (PulseDuration, FastTweenTime,
	/// SlowTweenTime, CountDuration, RotationDuration) they are durations in seconds.
	/// </summary>
	internal static readonly float ItemDelay = 10f;

	internal static readonly int PointsPerTile = 100;

	internal static readonly string[] ColorNames = new string[5] { "White", "Red", "Black", "Blue", "Yellow" };

	internal static readonly float DoubleDuration = 2f;

	internal static readonly int MaxPayout = 5000;

	internal static readonly int RepeatCount = 10;

	internal static readonly float WinFlashScale = 8f;

	internal static readonly float ScaleUpFactor = 1.5f;

	internal static readonly float FadeDuration = 4f;

	internal static readonly float UnitScale = 1f;

	internal static readonly float PulseScale = 1.5f;

	internal static readonly float HalfDelay = 0.5f;

	internal static readonly float SpinDuration = 2f;

	internal static readonly float BounceScale = 1.5f;

	internal static readonly int StepCount = 5;

	internal static readonly float TweenDuration = 3f;

	internal static readonly float MinVolume = 0.1f;

	internal static readonly float ShakeScale = 1.5f;

	internal static readonly float HalfScale = 0.5f;

	internal static readonly float ShakeStrength = 0.3f;

	internal static readonly float MidPointScale = 0.5f;

	internal static readonly int RoundCount = 10;

	internal static readonly float BaseScale = 1f;

	internal static readonly float LongTweenDuration = 3f;

	internal static readonly float FadeAmount = 0.2f;

	internal static readonly float ShadowAlpha = 0.2f;

	internal static readonly float GlowRadius = 6.5f;

	internal static readonly float FlickerStrength = 0.3f;

	internal static readonly float JitterAmount = 0.05f;

	internal static readonly float DampingRatio = 0.6f;

	internal static readonly float RotationDuration = 1f;

	internal static readonly float ZoomScale = 1f;

	internal static readonly float PanScale = 1f;

	internal static readonly float IdleTime = 20f;

	internal static readonly float SettleScale = 1f;

	internal static readonly float DoubleScale = 2f;

	internal static readonly float LongSpinTime = 5f;

	internal static readonly float ReturnScale = 1f;

	internal static readonly float HalfWeight = 0.5f;

	internal static readonly float StartScale = 2f;

	internal static readonly float EndScale = 2f;

	internal static readonly float ThresholdScale = 0.5f;

	internal static readonly float LargeScale = 8f;

	/// <summary>
	/// Both payout tables have five entries with zero at each end, and each HighPayoutTable entry
	/// is exactly twice the LowPayoutTable entry at the same index.
	/// </summary>
	internal static readonly float[] LowPayoutTable = new float[5] { 0f, 60f, 75f, 60f, 0f };

	internal static readonly float[] HighPayoutTable = new float[5] { 0f, 120f, 150f, 120f, 0f };

	internal static readonly float SlowDuration = 3f;

	internal static readonly float NormalScale = 1f;

	internal static readonly float SpeedFactor = 0.7f;

	internal static readonly float TravelDistance = 600f;

	internal static readonly float ReelDelay = 2f;

	internal static readonly float ReelDuration = 4f;

	internal static readonly float FastTweenTime = 0.25f;

	internal static readonly float SlowTweenTime = 3f;

	internal static readonly float CountDuration = 2f;

	internal static readonly float PulseDuration = 1f;

	internal static readonly float ScaleLimit = 0.9f;

	internal static readonly float BounceDelay = 1.5f;

	internal static readonly float ReturnDelay = 1.5f;

	internal static readonly float FinalTweenTime = 3f;

	/// <summary>
	/// The three-argument Color constructor sets alpha to 1, so every highlight color is fully
	/// opaque.
	/// </summary>
	internal static readonly Color[] HighlightColors = new Color[9]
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

	internal static string FormatAsTwoDecimals(double number)
	{
		// "N2" formats with the current culture's group separator and rounds to two decimals;
		// under en-US, 1234.567 becomes "1,234.57".
		return number.ToString("N2");
	}

	internal static Tweener PulseTextScale(Text text, float scale)
	{
		// With a loop count of 1 the tween runs forward once over PulseDuration (1 second) and
		// leaves the text at the given uniform scale.
		Tweener obj = text.transform.DOScale(scale, PulseDuration).SetLoops(1, LoopType.Yoyo);
		return obj;
	}

	/// <summary>
	/// Extension form of PulseTextScale with the same body.
	/// </summary>
	internal static Tweener PulseText(this Text text, float scale)
	{
		Tweener obj = text.transform.DOScale(scale, PulseDuration).SetLoops(1, LoopType.Yoyo);
		return obj;
	}

	/// <summary>
	/// A null canvas or fewer than two renderers leaves everything untouched; inactive children are
	/// included because of the true argument.
	/// </summary>
	internal static void SetParticleSortingOrder(ParticleSystem particle, Canvas canvas)
	{
		if (canvas != null)
		{
			Renderer[] componentsInChildren = particle.GetComponentsInChildren<Renderer>(true);
			if (componentsInChildren != null && componentsInChildren.Length > 1)
			{
				int sortingOrder = canvas.sortingOrder;
				// Index 0 is the particle system's own root renderer and is left unchanged; index 1
				// is the baseline.
				int sortingOrder2 = componentsInChildren[1].sortingOrder;
				int num = 1;
				while (num < componentsInChildren.Length)
				{
					// Shifts every renderer from index 1 on by the same amount so their gaps are
					// kept and the baseline sits one above the canvas. Example: canvas 10, index 1
					// at 3, index 2 at 5 gives 3-3+10+1=11 and 5-3+10+1=13. The baseline is read
					// before the loop, so rewriting index 1 does not change the offset used for
					// later entries.
					componentsInChildren[num].sortingOrder = componentsInChildren[num].sortingOrder - sortingOrder2 + sortingOrder + 1;
					num++;
				}
			}
		}
	}

	internal static string FormatFloatTwoDecimals(float number)
	{
		return number.ToString("N2");
	}

	internal static string FloatToTwoDecimalString(this float number)
	{
		return number.ToString("N2");
	}

	internal static string ToTwoDecimalString(this double number)
	{
		return number.ToString("N2");
	}

	/// <summary>
	/// The cast truncates toward zero, so 2.9 gives 2 and -2.9 gives -2; NaN or values beyond the
	/// long range give an unspecified result in unchecked C#.
	/// </summary>
	internal static long ConvertDoubleToLong(double number)
	{
		long result = 0L;
		result = (long)number;
		return result;
	}

	internal static long ToLongTruncated(this double number)
	{
		long result = 0L;
		result = (long)number;
		return result;
	}

	/// <summary>
	/// from and cap pass through float, so counts are exact only up to 16,777,216 in magnitude.
	/// _cashMode picks SlowTweenTime (3 s) over FastTweenTime (0.25 s).
	/// </summary>
	internal static Tweener TweenTextNumber(Text to, long from, long cap, bool _cashMode = false)
	{
		float duration = (_cashMode ? SlowTweenTime : FastTweenTime);
		return DOTween.To(delegate(float x)
		{
			// Each step floors the interpolated value to a whole number, so 12.7 displays as 12;
			// with from below cap the shown value climbs toward cap.
			long value = (long)Mathf.Floor(x);
			to.text = CoinFormatter.MoneyMinus(value);
		}, from, cap, duration);
	}

	/// <summary>
	/// Counts like TweenTextNumber over CountDuration (2 s) and also keeps a background image sized
	/// to the text on every step.
	/// </summary>
	internal static Tweener TweenTextCount(Text to, long from, long cap)
	{
		return DOTween.To(delegate(float x)
		{
			long value = (long)Mathf.Floor(x);
			to.text = CoinFormatter.MoneyMinus(value);
			try
			{
				// The sibling "image_text_bkg" under the text's parent gets the text's preferred
				// size plus 100 units of width. A missing parent, sibling or RectTransform throws,
				// and the catch logs an error; this can repeat on each step while the tween runs.
				to.transform.parent.Find("image_text_bkg").GetComponent<RectTransform>().sizeDelta = new Vector2(to.preferredWidth + 100f, to.preferredHeight);
			}
			catch (Exception ex)
			{
				Debug.LogError("Can't find free game total win text parent. " + ex.Message);
			}
		}, from, cap, CountDuration);
	}

	/// <summary>
	/// Extension form of TweenTextCount with the same body.
	/// </summary>
	internal static Tweener TweenTextWithBackground(this Text to, long from, long cap)
	{
		return DOTween.To(delegate(float x)
		{
			long value = (long)Mathf.Floor(x);
			to.text = CoinFormatter.MoneyMinus(value);
			try
			{
				to.transform.parent.Find("image_text_bkg").GetComponent<RectTransform>().sizeDelta = new Vector2(to.preferredWidth + 100f, to.preferredHeight);
			}
			catch (Exception ex)
			{
				Debug.LogError("Can't find free game total win text parent. " + ex.Message);
			}
		}, from, cap, CountDuration);
	}

	/// <summary>
	/// Uses DOTween's long overload: the getter returns the captured from value, and each step
	/// writes the plain integer via ToString, with no money formatting.
	/// </summary>
	internal static Tweener TweenGame18Number(UIGame18ImageNumberText to, long from, long cap, float duration)
	{
		return DOTween.To(delegate
		{
			return from;
		}, delegate(long x)
		{
			to.text = x.ToString();
		}, cap, duration);
	}

	internal static Tweener SpinRectTransform(this RectTransform a, Action callback = null)
	{
		// Rotates from 0 to -360 degrees about z over RotationDuration (1 s), which in Unity is
		// one clockwise turn on screen; any rotation the target had before is overwritten on the
		// first step.
		return DOTween.To(delegate(float x)
		{
			a.localRotation = Quaternion.Euler(new Vector3(0f, 0f, x));
		}, 0f, -360f, RotationDuration).OnComplete(delegate
		{
			// Resets to exactly zero at the end so the final -360 step does not remain, and only
			// then invokes the optional callback.
			a.localRotation = Quaternion.Euler(new Vector3(0f, 0f, 0f));
			if (callback != null)
			{
				callback();
			}
		});
	}

	/// <summary>
	/// Plain static form of SpinRectTransform with the same body.
	/// </summary>
	internal static Tweener SpinRectTransformWithCallback(RectTransform target, Action callback = null)
	{
		return DOTween.To(delegate(float x)
		{
			target.localRotation = Quaternion.Euler(new Vector3(0f, 0f, x));
		}, 0f, -360f, RotationDuration).OnComplete(delegate
		{
			target.localRotation = Quaternion.Euler(new Vector3(0f, 0f, 0f));
			if (callback != null)
			{
				callback();
			}
		});
	}

	internal static void SaveSoundSetting(bool onoff)
	{
		// true is stored as 1 and false as 0 under the music setting key.
		int value = (onoff ? 1 : 0);
		PlayerPrefs.SetInt(PlayerPrefKeys.SettingMusicKey, value);
		// Refresh runs after the write, so the sound manager is refreshed with the new value
		// already stored.
		LMMonoSingleton<SoundManager>.GetInstance().RefreshMusicSetting();
	}

	/// <summary>
	/// Same body as SaveSoundSetting.
	/// </summary>
	internal static void SaveSoundPreference(bool onoff)
	{
		int value = (onoff ? 1 : 0);
		PlayerPrefs.SetInt(PlayerPrefKeys.SettingMusicKey, value);
		LMMonoSingleton<SoundManager>.GetInstance().RefreshMusicSetting();
	}

	internal static bool IsSoundEnabled()
	{
		// A missing key reads as 0, so this returns true until a positive value has been stored.
		int @int = PlayerPrefs.GetInt(PlayerPrefKeys.SettingMusicKey, 0);
		return @int <= 0;
	}

	internal static bool HasNoSoundSetting()
	{
		// Same body as IsSoundEnabled.
		int @int = PlayerPrefs.GetInt(PlayerPrefKeys.SettingMusicKey, 0);
		return @int <= 0;
	}

	internal static void OpenBankPageByPlatform(bool ispurchase)
	{
		// Builds that are not the live app id, and Windows players on any build, use the vertical
		// store page. Only the live id on another platform opens the Gartaro bank page.
		if (Application.identifier != LoginManager.NORMAL_APP_LIVE_ID || Application.platform == RuntimePlatform.WindowsPlayer)
		{
			// If either the page or its bank component is missing, nothing further happens and no
			// error is raised.
			GameObject gameObject = PageManager.OpenPage(PageManager.StorePageAltPath(), false);
			if (gameObject != null)
			{
				UIBankPageForVertical component = gameObject.GetComponent<UIBankPageForVertical>();
				if (component != null)
				{
					component.OpenBankPage(ispurchase, true, string.Empty, false);
				}
			}
		}
		else
		{
			GameObject gameObject2 = PageManager.OpenPage(PageManager.BankPageGartaroAltPath(), false);
			if (gameObject2 != null)
			{
				UIBankGartaroPage component2 = gameObject2.GetComponent<UIBankGartaroPage>();
				if (component2 != null)
				{
					component2.OpenBankPage(ispurchase, true, string.Empty);
				}
			}
		}
	}

	/// <summary>
	/// Same page selection and null handling as OpenBankPageByPlatform.
	/// </summary>
	internal static void OpenBankPage(bool ispurchase)
	{
		if (Application.identifier != LoginManager.NORMAL_APP_LIVE_ID || Application.platform == RuntimePlatform.WindowsPlayer)
		{
			GameObject gameObject = PageManager.OpenPage(PageManager.StorePageAltPath(), false);
			if (gameObject != null)
			{
				UIBankPageForVertical component = gameObject.GetComponent<UIBankPageForVertical>();
				if (component != null)
				{
					component.OpenBankPage(ispurchase, true, string.Empty, false);
				}
			}
		}
		else
		{
			GameObject gameObject2 = PageManager.OpenPage(PageManager.BankPageGartaroAltPath(), false);
			if (gameObject2 != null)
			{
				UIBankGartaroPage component2 = gameObject2.GetComponent<UIBankGartaroPage>();
				if (component2 != null)
				{
					component2.OpenBankPage(ispurchase, true, string.Empty);
				}
			}
		}
	}

	/// <summary>
	/// Extension form of SetParticleSortingOrder with the same re-basing.
	/// </summary>
	internal static void SetParticleSortingOrderExtension(this ParticleSystem particle, Canvas canvas)
	{
		if (canvas != null)
		{
			Renderer[] componentsInChildren = particle.GetComponentsInChildren<Renderer>(true);
			if (componentsInChildren != null && componentsInChildren.Length > 1)
			{
				int sortingOrder = canvas.sortingOrder;
				// Same baseline rule as SetParticleSortingOrder: index 1 is read and the root
				// renderer at index 0 is skipped.
				int sortingOrder2 = componentsInChildren[1].sortingOrder;
				int num = 1;
				while (num < componentsInChildren.Length)
				{
					componentsInChildren[num].sortingOrder = componentsInChildren[num].sortingOrder - sortingOrder2 + sortingOrder + 1;
					num++;
				}
			}
		}
	}

	/// <summary>
	/// Extension form of TweenGame18Number; the lambda getter likewise always returns the captured
	/// from value.
	/// </summary>
	internal static Tweener TweenImageNumber(this UIGame18ImageNumberText target, long from, long cap, float duration)
	{
		return DOTween.To(() => from, delegate(long x)
		{
			target.text = x.ToString();
		}, cap, duration);
	}

	/// <summary>
	/// Extension form of TweenTextNumber with the same duration choice and flooring.
	/// </summary>
	internal static Tweener TweenTextNumberAsExtension(this Text target, long from, long cap, bool _cashMode = false)
	{
		float duration = (_cashMode ? SlowTweenTime : FastTweenTime);
		return DOTween.To(delegate(float x)
		{
			long value = (long)Mathf.Floor(x);
			target.text = CoinFormatter.MoneyMinus(value);
		}, from, cap, duration);
	}
}
