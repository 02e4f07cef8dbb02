/// <summary>
/// The six bet kinds of the Prisalix table (game "12"), as the server numbers them in betType
/// (PRISALIXProto.oneBet, winBet, CS_SUBS_SEND_BET) and as the room's odds array is indexed.
/// </summary>
public enum BetOddsType
{
    /// <summary>One symbol; betStart is the symbol, 1 to 6.</summary>
    enOdds_1In6 = 0,
    /// <summary>Any triple.</summary>
    enOdds_3sameIn1 = 1,
    /// <summary>A chosen triple; betStart is the symbol.</summary>
    enOdds_3sameIn6 = 2,
    /// <summary>A chosen pair; betStart is the symbol.</summary>
    enOdds_2sameIn6 = 3,
    /// <summary>Three of four symbols; betStart packs four digits.</summary>
    enOdds_3In4 = 4,
    /// <summary>Two different symbols; betStart packs two digits.</summary>
    enOdds_2In15 = 5,
}
