/// <summary>
/// Names payout range kinds with explicit values, bounded by Start at -1 and End at 52.
/// </summary>
internal enum PayoutRangeKind
{
	Start = -1,
	SmallAndBig = 0,
	OddAndEven = 2,
	Twin = 4,
	Triplets = 10,
	Tripletsany = 16,
	Total = 17,
	Two = 31,
	Single = 46,
	End = 52
}
