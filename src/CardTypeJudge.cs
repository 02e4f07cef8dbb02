/*
 * Sorts a four-card hand into a win type by the two decimal digits of each card value, returns a
 * localisation key, and turns that key into display text. All state lives in static fields that
 * every call reuses, so JudgeWinType clears and refills the digit table before any check reads it.
 */
using UnityEngine;
using System.Collections.Generic;
using FenbeNex;
using DG.Tweening;

public class CardTypeJudge
{
	private static List<int> mCardList = new List<int>();

	private static List<int> mTempListA = new List<int>();

	private static List<int> mTempListB = new List<int>();

	/// <summary>
	/// One row per card: column 0 holds the tens digit and column 1 the ones digit, so card 24
	/// gives 2 and 4.
	/// </summary>
	private static int[,] mCardDigits = new int[4, 2];

	/// <summary>
	/// True when each card's two digits add up to 6, as with 15, 24, 33 or 60.
	/// </summary>
	private static bool IsSixGod()
	{
		for (int i = 0; i < 4; i++)
		{
			if (mCardDigits[i, 0] + mCardDigits[i, 1] != 6)
			{
				return false;
			}
		}
		return true;
	}

	public static LocKeys2 JudgeWinType(int[] cards)
	{
		for (int i = 0; i < 4; i++)
		{
			mCardDigits[i, 1] = 0;
			mCardDigits[i, 0] = 0;
		}
		mCardList.Clear();
		mTempListA.Clear();
		mTempListB.Clear();
		if (cards != null)
		{
			for (int j = 0; j < cards.Length; j++)
			{
				mCardList.Add(cards[j]);
			}
		}
		for (int k = 0; k < 4; k++)
		{
			mCardDigits[k, 1] = cards[k] % 10;
			mCardDigits[k, 0] = cards[k] / 10 % 10;
		}
		// The checks run in priority order and the first match wins, so 33,33,33,33 passes both
		// the six-god and twin tests but is reported as six god.
		if (IsSixGod())
		{
			return LocKeys2.KEY_GAME5_WIN_TYPE_SIX_GOD;
		}
		if (IsTwinSeries())
		{
			return LocKeys2.KEY_GAME5_WIN_TYPE_TWIN_SERIES;
		}
		if (IsBigSeries())
		{
			return LocKeys2.KEY_GAME5_WIN_TYPE_BIG_SERIES;
		}
		if (IsSmallSeries())
		{
			return LocKeys2.KEY_GAME5_WIN_TYPE_SMALL_SERIES;
		}
		return LocKeys2.KEY_NONE;
	}

	private static bool IsSmallSeries()
	{
		if (SumPoints() <= 9)
		{
			return true;
		}
		return false;
	}

	private static int SumPoints(bool skipBlank = false)
	{
		int num = 0;
		for (int i = 0; i < 4; i++)
		{
			if (mCardDigits[i, 0] == 0 && mCardDigits[i, 1] == 0 && skipBlank)
			{
				continue;
			}
			num += mCardDigits[i, 0] + mCardDigits[i, 1];
		}
		return num;
	}

	private static bool IsTwinSeries()
	{
		for (int i = 0; i < 4; i++)
		{
			if (mCardDigits[i, 0] != mCardDigits[i, 1])
			{
				return false;
			}
		}
		return true;
	}

	/// <summary>
	/// Needs a digit total of at least 39 over the four cards; 66,66,66,30 gives 12+12+12+3 = 39
	/// and qualifies.
	/// </summary>
	private static bool IsBigSeries()
	{
		if (SumPoints(true) >= 39)
		{
			return true;
		}
		return false;
	}

	public static string GetWinTypeText(int[] cards)
	{
		if (cards.Length != 4)
		{
			Debug.LogError("CardTypeJudgeLogic : Error cards count: " + cards.Length);
			return string.Empty;
		}
		LocKeys2 winType = JudgeWinType(cards);
		if (winType == LocKeys2.KEY_NONE)
		{
			return string.Empty;
		}
		return LMMonoSingleton<LocManager>.GetInstance().GetText(winType);
	}
}
