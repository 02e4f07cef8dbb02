public enum PlayerState2
{
	/// <summary>
	/// Starts at 1; the later members follow on as 2, 3 and 4.
	/// </summary>
	enPlayerState_Init = 1,
	enPlayerState_Sit,
	enPlayerState_Playing_CommonGame_Show,
	enPlayerState_OffLine
}
