/*
 * Lets a view show a lottery bet's result text and add bet history entries.
 */
using LotteryProto;

public interface IBetResultView
{
	void SetBetResult(LotteryProto.oneBet bet, string text);

	void AddBetHistory(ClientProto.oneBetHistory_Lottery history, int index, bool isHighlighted, bool isNew);
}
