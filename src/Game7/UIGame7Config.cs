using UnityEngine.UI;

namespace Game7
{
    /// <summary>
    /// Shared texts and table figures of roulette (game "7"), also used by the roulette and sicbo
    /// lobby pages and the round-detail popups.
    /// </summary>
    public static class UIGame7Config
    {
        /// <summary>
        /// A stake in thousands: below 1000 the plain number, otherwise the whole thousands with
        /// "k" (1999 gives "1k"), as the table texts show it.
        /// </summary>
        public static string GetKg(long amount)
        {
            if (amount < 1000L)
            {
                return amount.ToString();
            }
            return CoinFormatter.MoneyMinus(amount / 1000L) + "k";
        }

        /// <summary>
        /// Sets the font size, then shrinks it by 2 while the text is wider than its rect and the
        /// size is above 10.
        /// </summary>
        public static void AutoFixTextSize(Text text, int fontSize)
        {
            text.fontSize = fontSize;
            while (text.fontSize > 10 && text.preferredWidth > text.rectTransform.sizeDelta.x)
            {
                text.fontSize -= 2;
            }
        }

        /// <summary>
        /// The number that splits a table's numbers into small (up to and with it) and big: 12 of
        /// 1-24, 18 of 1-36, 24 of 0-49.
        /// </summary>
        public static int GetTableMidNum(enTableType tableType)
        {
            switch (tableType)
            {
                case enTableType.T24:
                    return 12;
                case enTableType.T36:
                    return 18;
                default:
                    return 24;
            }
        }
    }
}
