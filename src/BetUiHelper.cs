/*
 * Holds shared lookup tables, layout and scale constants, display labels and two text helpers for
 * the betting UI. Only FitFontSize and FormatAmount hold logic, and each works on its arguments
 * alone. FormatAmount passes values of 1000 or more to CoinFormatter.MoneyMinus.
 */
using UnityEngine;
using UnityEngine.UI;

internal class BetUiHelper
{
    /// <summary>
    /// Membership here and in OddSlots does not follow numeric parity, since this table holds 11
    /// and OddSlots holds 12. Together the two tables cover 1 to 24 with no value in both.
    /// </summary>
    internal static readonly int[] EvenSlots = new int[]
	{
		2,
		4,
		6,
		8,
		10,
		11,
		13,
		15,
		17,
		20,
		22,
		24
	};
	
	internal static readonly int[] OddSlots = new int[]
	{
		1,
		3,
		5,
		7,
		9,
		12,
		14,
		16,
		18,
		19,
		21,
		23
	};
	
	/// <summary>
	/// With OddSlotsLarge this table covers 1 to 36, each value once, and its first twelve entries
	/// match EvenSlots.
	/// </summary>
	internal static readonly int[] EvenSlotsLarge = new int[]
	{
		2,
		4,
		6,
		8,
		10,
		11,
		13,
		15,
		17,
		20,
		22,
		24,
		26,
		28,
		29,
		31,
		33,
		35
	};
	
	internal static readonly int[] OddSlotsLarge = new int[]
	{
		1,
		3,
		5,
		7,
		9,
		12,
		14,
		16,
		18,
		19,
		21,
		23,
		25,
		27,
		30,
		32,
		34,
		36
	};
	
	/// <summary>
	/// With OddSlotsXL this table covers 0 to 49, each value once, for fifty entries in all.
	/// </summary>
	internal static readonly int[] EvenSlotsXL = new int[]
	{
		0,
		2,
		4,
		6,
		8,
		11,
		13,
		15,
		17,
		19,
		20,
		22,
		24,
		26,
		28,
		31,
		33,
		35,
		37,
		39,
		40,
		42,
		44,
		46,
		48
	};
	
	internal static readonly int[] OddSlotsXL = new int[]
	{
		1,
		3,
		5,
		7,
		9,
		10,
		12,
		14,
		16,
		18,
		21,
		23,
		25,
		27,
		29,
		30,
		32,
		34,
		36,
		38,
		41,
		43,
		45,
		47,
		49
	};
	
	internal static readonly int[] ComboCodes = new int[]
	{
		123,
		1345,
		2345,
		3124
	};
	
	/// <summary>
	/// Holds the five single digits 1 to 5, then every ascending two-digit pair built from them (12
	/// through 45), for fifteen entries.
	/// </summary>
	internal static readonly int[] PairCodes = new int[]
	{
		1,
		2,
		3,
		4,
		5,
		12,
		13,
		14,
		15,
		23,
		24,
		25,
		34,
		35,
		45
	};
	
	internal static readonly float MinBoundX = -100f;
	
	internal static readonly float MinBoundY = -100f;
	
	internal static readonly float MinBoundZ = -100f;
	
	internal static readonly float MaxBound = 150f;
	
	internal static readonly float MinBoundW = -100f;
	
	internal static readonly Vector2 TitleOffset = new Vector2(0f, 17f);
	
	internal static readonly Vector2 ButtonOffset = new Vector2(34f, -166f);
	
	internal static readonly Vector2 IconOffset = new Vector2(16f, 0f);
	
	internal static readonly Vector3 PressedScale = new Vector3(0.95f, 0.95f, 1f);
	
	internal static readonly Vector3 DimmedScale = new Vector3(0.75f, 0.75f, 1f);
	
	internal static readonly float DefaultFadeX = 0.5f;
	
	internal static readonly float DefaultFadeY = 0.5f;
	
	internal static readonly int BaseLevel = 1;
	
	internal static readonly int MaxLevel = 2;
	
	internal static readonly int MinLevel = 1;
	
	internal static readonly int MaxSpinCount = 20;
	
	internal static readonly int TotalCells = 49;
	
	internal static readonly int RepeatCount = 2;
	
	internal static readonly int StepSize = 1;
	
	internal static readonly int DefaultIndex = 1;
	
	internal static readonly int SecondIndex = 2;
	
	internal static readonly int ThirdIndex = 3;
	
	internal static readonly int MaxRounds = 20;
	
	internal static readonly int CellLimit = 48;
	
	internal static readonly int LastCell = 19;
	
	internal static readonly int GridCells = 49;
	
	internal static readonly int SmallStep = 2;
	
	internal static readonly int UnitStep = 1;
	
	internal static readonly int UnitStepAlt = 1;
	
	internal static readonly int FirstTier = 11;
	
	internal static readonly int SecondTier = 21;
	
	internal static readonly int ThirdTier = 31;
	
	internal static readonly int FourthTier = 41;
	
	internal static readonly int BaseStep = 1;
	
	internal static readonly int TierThirteen = 13;
	
	internal static readonly int TierThirtyOne = 31;
	
	internal static readonly string BetLabel = "BET";
	
	internal static readonly string WinLabel = "WIN";
	
	internal static readonly string VoidLabel = "VOID";
	
	internal static readonly string PendingLabel = "PENDING";
	
	internal static readonly float PivotX = 0.5f;
	
	internal static readonly float PivotY = 0.5f;
	
	/// <summary>
	/// Shrinks the label in steps of 2 while its preferred width exceeds its rect width. The loop
	/// stops once the size is 10 or less, so a start of 24 can drop to 10 and a start of 15 to 9. A
	/// start of 10 or less is never changed.
	/// </summary>
	internal static void FitFontSize(Text text, int fontSize)
	{
		text.fontSize = fontSize;
		int num = fontSize;
		while (num > 10)
		{
			// preferredWidth is read again after each font change, so every pass measures the text
			// at the smaller size.
			if (text.preferredWidth > text.rectTransform.sizeDelta.x)
			{
				text.fontSize -= 2;
				num = text.fontSize;
			}
			else
			{
				break;
			}
		}
	}
	
	internal static int GetBaseCount()
	{
		return 51;
	}

	/// <summary>
	/// Values below 1000, negatives included, print as plain integers.
	/// </summary>
	internal static string FormatAmount(long amount)
	{
		string text = string.Empty;
		if (amount < 1000L)
		{
			text = amount.ToString();
		}
		else
		{
			// Integer division truncates, so 1999 becomes 1 and is shown as that value formatted
			// with "k" appended.
			amount /= 1000L;
			text = CoinFormatter.MoneyMinus(amount) + "k";
		}
		return text;
	}
}
