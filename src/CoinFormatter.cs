using System;
using System.Globalization;

/// <summary>
/// Turns coin amounts into the text the labels show. Whole coins with a comma between each group
/// of three digits, e.g. 1234567 gives "1,234,567" and -2500 gives "-2,500"; the games read the
/// labels back by removing the commas, so no other mark is added.
/// </summary>
public static class CoinFormatter
{
    static readonly string[] ShortUnits = new string[] { "", "K", "M", "B" };

    public static string MoneyMinus(long amount)
    {
        return amount.ToString("#,0", CultureInfo.InvariantCulture);
    }

    /// <summary>
    /// The short form for narrow labels: the amount in thousands (K), millions (M) or billions (B)
    /// with at most <paramref name="decimals"/> digits after the point, cut off rather than rounded
    /// so that a label never shows more than the amount; amounts below 1000 stay whole.
    /// </summary>
    public static string ConvertNumToShortNum(long amount, int decimals)
    {
        if (decimals < 0)
        {
            decimals = 0;
        }
        decimal value = Math.Abs((decimal)amount);
        int unit = 0;
        while (value >= 1000m && unit < ShortUnits.Length - 1)
        {
            value /= 1000m;
            unit++;
        }
        decimal scale = 1m;
        for (int i = 0; i < decimals; i++)
        {
            scale *= 10m;
        }
        value = Math.Truncate(value * scale) / scale;
        string format = decimals > 0 ? "#,0." + new string('#', decimals) : "#,0";
        string text = value.ToString(format, CultureInfo.InvariantCulture) + ShortUnits[unit];
        return amount < 0 ? "-" + text : text;
    }
}
