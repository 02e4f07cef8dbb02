public enum PlayerState2
{
	/// <summary>
	/// No state yet; Super Dragon (game 19) treats it like Init.
	/// </summary>
	enPlayerState_Null = 0,
	/// <summary>
	/// Starts at 1; the later members follow on as 2, 3 and 4.
	/// </summary>
	enPlayerState_Init = 1,
	enPlayerState_Sit,
	enPlayerState_Playing_CommonGame_Show,
	enPlayerState_OffLine
}
