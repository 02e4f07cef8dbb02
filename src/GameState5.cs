/// <summary>
/// Holds two game states numbered 1 and 2, mirroring CommonGameState's members and values.
/// </summary>
public enum GameState5
{
	enGameState_Init = 1,
	enGameState_In_CommonGame
}
