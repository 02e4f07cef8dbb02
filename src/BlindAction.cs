public enum BlindAction
{
	/// <summary>
	/// MIN_BLIND is 0; RIASE is the member name as spelled.
	/// </summary>
	MIN_BLIND,
	BIG_BLIND,
	CALL,
	FOLD,
	CHECK,
	RIASE,
	ALLIN,
	/// <summary>No action: the chip pile shows no action text.</summary>
	NONE
}
