/// <summary>
/// Numbers gold change reasons from 3 to 9, starting above the 1 and 2 of GoldChangeBasicReason.
/// </summary>
public enum GoldChangeReason
{
	enChgGoldReason_ALLIN = 3,
	enChgGoldReason_CALL,
	enChgGoldReason_BETORRAISE,
	enChgGoldReason_BIGBLIND,
	enChgGoldReason_SMALLBLIND,
	enChgGoldReason_WIN,
	enChgGoldReason_JACKPOT
}
