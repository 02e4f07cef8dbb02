/// <summary>
/// Carries int arrays of round, odd, even, big and small numbers, a round count, and two
/// historyBall arrays.
/// </summary>
public struct SicboResultData
{
	public int[] RoundNumbers;

	public int[] OddNumbers;

	public int[] EvenNumbers;

	public int[] BigNumbers;

	public int[] SmallNumbers;

	public int RoundCount;

	public SICBOProto.historyBall[] HistoryBalls;

	public SICBOProto.historyBall[] RecentBalls;
}
