/// <summary>
/// Holds two game states numbered 1 and 2, so zero matches neither.
/// </summary>
public enum CommonGameState
{
	enGameState_Init = 1,
	enGameState_In_CommonGame
}
