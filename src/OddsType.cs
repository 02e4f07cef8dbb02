/// <summary>
/// The bet kinds of the Sicbo table (game "13"), as the server numbers them in betType and as the
/// room's odds array is indexed. 7 to 20 (unnamed) are the sums 4 to 17.
/// </summary>
public enum OddsType
{
    /// <summary>One face; betStart is the face, 1 to 6.</summary>
    enOdds_1In6 = 0,
    /// <summary>Any triple.</summary>
    enOdds_3sameIn1 = 1,
    /// <summary>A chosen triple; betStart is the face.</summary>
    enOdds_3sameIn6 = 2,
    /// <summary>Two different faces; betStart packs them as two digits, smaller first.</summary>
    enOdds_2In15 = 3,
    /// <summary>Small (betStart 4) or big (betStart 17).</summary>
    enOdds_BigSmall = 4,
    /// <summary>Odd (betStart 5) or even (betStart 6).</summary>
    enOdds_OddEven = 5,
    /// <summary>A chosen pair; betStart is the face.</summary>
    enOdds_2sameIn6 = 6,
}
