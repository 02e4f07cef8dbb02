/*
 * Holds shared lookup tables and fixed numbers as static readonly fields, set when the type loads,
 * plus three small helpers. One helper shrinks a Text's font until it fits its rect width, one
 * shortens large counts with a "k" suffix, and one returns a fixed wheel size.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using DG.Tweening.Core;

internal class GameTables
{
    /// <summary>
    /// Starts at iMaxNum and steps down by 2 while the preferred width overflows the rect width.
    /// The loop ends once the size is 10 or below, so from 30 the floor is 10, and from 15 it is 9
    /// (15, 13, 11, 9). A maximum of 10 or less is applied without any width check.
    /// </summary>
    internal static void FitFontSize(Text txt, int iMaxNum)
    {
        txt.fontSize = iMaxNum;
        int iTmpFontSize = iMaxNum;
        while (iTmpFontSize > 10)
        {
            if (txt.preferredWidth > txt.rectTransform.sizeDelta.x)
            {
                txt.fontSize -= 2;
                iTmpFontSize = txt.fontSize;
            }
            else
                break;
        }
    }

    /// <summary>
    /// The A pair splits 1 to 24 into two disjoint sets of 12. The names do not follow number
    /// parity: 11 is in this list and 12 is in OddSlotsA.
    /// </summary>
    internal static readonly int[] EvenSlotsA = new int[]
    {
        2, 4, 6, 8, 10, 11, 13, 15, 17, 20, 22, 24
    };
    internal static readonly int[] OddSlotsA = new int[]
    {
        1, 3, 5, 7, 9, 12, 14, 16, 18, 19, 21, 23
    };
    /// <summary>
    /// The B pair splits 1 to 36 into two sets of 18, and the first 12 entries of each list repeat
    /// the matching A list.
    /// </summary>
    internal static readonly int[] EvenSlotsB = new int[]
    {
        2, 4, 6, 8, 10, 11, 13, 15, 17, 20, 22, 24, 26, 28, 29, 31, 33, 35
    };
    internal static readonly int[] OddSlotsB = new int[]
    {
        1, 3, 5, 7, 9, 12, 14, 16, 18, 19, 21, 23, 25, 27, 30, 32, 34, 36
    };
    /// <summary>
    /// The C pair splits 0 to 49 into two disjoint sets of 25.
    /// </summary>
    internal static readonly int[] EvenSlotsC = new int[]
    {
        0, 2, 4, 6, 8, 11, 13, 15, 17, 19, 20, 22, 24, 26, 28, 31, 33, 35, 37, 39, 40, 42, 44, 46, 48
    };
    internal static readonly int[] OddSlotsC = new int[]
    {
        1, 3, 5, 7, 9, 10, 12, 14, 16, 18, 21, 23, 25, 27, 29, 30, 32, 34, 36, 38, 41, 43, 45, 47, 49
    };
    internal static readonly int[] PatternCodesA = new int[]
    {
        123, 1345, 2345, 3124
    };
    internal static readonly int[] PatternCodesB = new int[]
    {
        1234, 2456, 3456, 4235
    };
    /// <summary>
    /// Lists 1 to 5 on their own, then every two-digit pair of distinct digits 1 to 5 in ascending
    /// order, for 15 entries.
    /// </summary>
    internal static readonly int[] PairCodesA = new int[]
    {
        1, 2, 3, 4, 5,
        12, 13, 14, 15,
        23, 24, 25,
        34, 35,
        45
    };
    /// <summary>
    /// Lists every two-digit pair of distinct digits 1 to 6 in ascending order, for 15 entries.
    /// </summary>
    internal static readonly int[] PairCodesB = new int[]
    {
        12, 13, 14, 15, 16,
        23, 24, 25, 26,
        34, 35, 36,
        45, 46,
        56
    };

    internal static readonly float HiddenPosY = -100;
    internal static readonly float HiddenPosX = -100;
    internal static readonly float HiddenOffsetA = -100;
    internal static readonly float ShownOffsetY = 150;
    internal static readonly float HiddenOffsetB = -100;
    internal static readonly Vector2 TitleOffset = new Vector2(0, 17);
    internal static readonly Vector2 IconOffset = new Vector2(34, -117);
    internal static readonly Vector2 BadgeOffset = new Vector2(16, 0);
    internal static readonly Vector3 ActiveScale = new Vector3(0.95f, 0.95f, 1);
    internal static readonly Vector3 InactiveScale = new Vector3(0.8f, 0.8f, 1);
    internal static readonly float AnimationSpeedA = 0.5f;
    internal static readonly float AnimationSpeedB = 0.5f;

    internal static readonly int StartIndex = 1;
    internal static readonly int StepCount = 2;
    internal static readonly int MinIndex = 1;
    internal static readonly int SlotLimit = 20;
    /// <summary>
    /// MaxCellNumber and GridCellCount are both 49, and TotalCellsMinusOne is one less at 48;
    /// ThirdRangeStart and FinalRangeStart are both 31.
    /// </summary>
    internal static readonly int MaxCellNumber = 49;
    internal static readonly int RowCount = 2;
    internal static readonly int ColumnIndex = 1;
    internal static readonly int DefaultChoice = 1;
    internal static readonly int SecondChoice = 2;
    internal static readonly int ThirdChoice = 3;
    internal static readonly int BetLimit = 20;
    internal static readonly int TotalCellsMinusOne = 48;
    internal static readonly int HalfSlotCount = 19;
    internal static readonly int GridCellCount = 49;
    internal static readonly int RowSpan = 2;
    internal static readonly int MinSelection = 1;
    internal static readonly int DefaultSelection = 1;
    internal static readonly int FirstRangeStart = 11;
    internal static readonly int SecondRangeStart = 21;
    internal static readonly int ThirdRangeStart = 31;
    internal static readonly int FourthRangeStart = 41;
    internal static readonly int BaseOffset = 1;
    internal static readonly int SpecialCellIndex = 13;
    internal static readonly int FinalRangeStart = 31;

    internal static readonly string BetLabel = "BET";
    internal static readonly string WinLabel = "WIN";
    internal static readonly string VoidLabel = "VOID";
    internal static readonly string PendingLabel = "PENDING";
    internal static readonly float FadeInDuration = 0.5f;
    internal static readonly float FadeOutDuration = 0.5f;

    /// <summary>
    /// Values below 1000, including any negative value, are printed as they are. Otherwise integer
    /// division truncates, so 1999 becomes 1 before CoinFormatter.MoneyMinus formats it and "k" is
    /// appended.
    /// </summary>
    internal static string FormatCompactCount(long count)
    {
        string result = string.Empty;
        if (count < 1000)
        {
            result = count.ToString();
        }
        else
        {
            count /= 1000;
            result = CoinFormatter.MoneyMinus(count) + "k";
        }
        return result;
    }

    /// <summary>
    /// Returns 37 on every call, with no input.
    /// </summary>
    internal static int GetWheelSize()
    {
        return 37;
    }
}
