/*
 * Classifies a four-card hand into a win type and returns its localized text. Each classification
 * calls LoadCards, which overwrites a static 4x2 table of each card's tens and units digits that
 * every check reads. The checks run in a fixed priority order: six god, twin series, big series,
 * small series, otherwise KEY_NONE.
 */
using System.Collections.Generic;
using UnityEngine;

public class CardTextFormatter
{
	private static bool IsSmallSeries()
	{
		// Counts every card's digits. For example, cards 12, 3, 0, 1 sum to 1+2+3+0+1 = 7, which
		// is at most 9.
		return CardTextFormatter.SumPoints(false) <= 9;
	}

	public static string GetWinTypeName(int[] cards)
	{
		// The count is checked before classifying because LoadCards reads cards[0] through
		// cards[3].
		if (cards.Length != 4)
		{
			Debug.LogError("CardTypeJudgeLogic : Error cards count: " + cards.Length);
			return string.Empty;
		}
		LocKeys2 winType = CardTextFormatter.ClassifyCards(cards);
		if (winType == default(LocKeys2))
		{
			return string.Empty;
		}
		return LMMonoSingleton<LocManager>.GetInstance().GetText(winType);
	}

	public static LocKeys2 JudgeWinType(int[] cards)
	{
		CardTextFormatter.LoadCards(cards);
		// Order decides ties. Cards 33, 33, 33, 33 pass both the six-god and twin tests, and six
		// god is returned.
		if (CardTextFormatter.IsSixGod())
		{
			return LocKeys2.KEY_GAME5_WIN_TYPE_SIX_GOD;
		}
		if (CardTextFormatter.IsTwinSeries())
		{
			return LocKeys2.KEY_GAME5_WIN_TYPE_TWIN_SERIES;
		}
		if (CardTextFormatter.IsBigSeries())
		{
			return LocKeys2.KEY_GAME5_WIN_TYPE_BIG_SERIES;
		}
		if (CardTextFormatter.IsSmallSeries())
		{
			return LocKeys2.KEY_GAME5_WIN_TYPE_SMALL_SERIES;
		}
		return LocKeys2.KEY_NONE;
	}

	private static bool IsSixGod()
	{
		for (int i = 0; i < 4; i++)
		{
			// Each card's two digits must sum to exactly 6. For example, 15 gives 1+5.
			if (CardTextFormatter.cardDigits[i, 0] + CardTextFormatter.cardDigits[i, 1] != 6)
			{
				return false;
			}
		}
		return true;
	}

	public static LocKeys2 ClassifyCards(int[] cards)
	{
		CardTextFormatter.LoadCards(cards);
		if (CardTextFormatter.IsSixGod())
		{
			return LocKeys2.KEY_GAME5_WIN_TYPE_SIX_GOD;
		}
		if (CardTextFormatter.IsTwinSeries())
		{
			return LocKeys2.KEY_GAME5_WIN_TYPE_TWIN_SERIES;
		}
		if (CardTextFormatter.IsBigSeries())
		{
			return LocKeys2.KEY_GAME5_WIN_TYPE_BIG_SERIES;
		}
		if (CardTextFormatter.IsSmallSeries())
		{
			return LocKeys2.KEY_GAME5_WIN_TYPE_SMALL_SERIES;
		}
		return LocKeys2.KEY_NONE;
	}

	private static void LoadCards(int[] cards)
	{
		for (int i = 0; i < 4; i++)
		{
			CardTextFormatter.cardDigits[i, 1] = 0;
			CardTextFormatter.cardDigits[i, 0] = 0;
		}
		CardTextFormatter.cardList.Clear();
		CardTextFormatter.secondList.Clear();
		CardTextFormatter.thirdList.Clear();
		if (cards != null)
		{
			foreach (int card in cards)
			{
				CardTextFormatter.cardList.Add(card);
			}
		}
		for (int i = 0; i < 4; i++)
		{
			// Only the last two decimal digits are kept. For example, 47 becomes tens 4 and units
			// 7, and 123 becomes tens 2 and units 3.
			CardTextFormatter.cardDigits[i, 1] = cards[i] % 10;
			CardTextFormatter.cardDigits[i, 0] = cards[i] / 10 % 10;
		}
	}

	private static bool IsBigSeries()
	{
		// Digit sums can reach at most 72. For example, 99, 99, 99, 30 give 18+18+18+3 = 57, which
		// is at least 39.
		return CardTextFormatter.SumPoints(true) >= 39;
	}

	private static int SumPoints(bool skipBlank)
	{
		int num = 0;
		for (int i = 0; i < 4; i++)
		{
			// When skipBlank is set, a card whose two digits are both zero is passed over.
			if (skipBlank && CardTextFormatter.cardDigits[i, 0] == 0 && CardTextFormatter.cardDigits[i, 1] == 0)
			{
				continue;
			}
			num += CardTextFormatter.cardDigits[i, 0] + CardTextFormatter.cardDigits[i, 1];
		}
		return num;
	}

	public static string GetWinTypeLabel(int[] cards)
	{
		if (cards.Length != 4)
		{
			Debug.LogError("CardTypeJudgeLogic : Error cards count: " + cards.Length);
			return string.Empty;
		}
		LocKeys2 winType = CardTextFormatter.ClassifyCards(cards);
		if (winType == default(LocKeys2))
		{
			return string.Empty;
		}
		return LMMonoSingleton<LocManager>.GetInstance().GetText(winType);
	}

	private static bool IsTwinSeries()
	{
		for (int i = 0; i < 4; i++)
		{
			if (CardTextFormatter.cardDigits[i, 0] != CardTextFormatter.cardDigits[i, 1])
			{
				return false;
			}
		}
		return true;
	}

	private static List<int> cardList = new List<int>();

	private static List<int> secondList = new List<int>();

	private static List<int> thirdList = new List<int>();

	/// <summary>
	/// Holds one row per card, with the tens digit in column 0 and the units digit in column 1.
	/// </summary>
	private static int[,] cardDigits = new int[4, 2];
}
