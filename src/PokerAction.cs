/// <summary>
/// Lists six poker actions, matching the first six members of BlindAction in order.
/// </summary>
public enum PokerAction
{
	MIN_BLIND,
	BIG_BLIND,
	CALL,
	FOLD,
	CHECK,
	RIASE
}
