/// <summary>
/// Names bet range kinds with explicit values, bounded by Start at -1 and End at 38.
/// </summary>
internal enum BetRangeKind
{
	Start = -1,
	Single = 0,
	BothSame = 6,
	ThreeSame = 7,
	TwoSame = 13,
	ThreeDiff = 19,
	TwoDiff = 23,
	End = 38
}
