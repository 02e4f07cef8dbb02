/// <summary>
/// Gives two basic gold change reasons, bet as 1 and win as 2.
/// </summary>
public enum GoldChangeBasicReason
{
	enChgGoldReason_Bet = 1,
	enChgGoldReason_WIN
}
