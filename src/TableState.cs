/// <summary>
/// Marks a table as normal (1) or playing (2), leaving zero unassigned.
/// </summary>
public enum TableState
{
	enGameState_normal = 1,
	enGameState_playing
}
