/// <summary>
/// Repeats PlayerMode's three member names and values under a separate enum type.
/// </summary>
public enum PlayerRole
{
	enPlayerMode_Default = 0,
	enPlayerMode_Watch,
	enPlayerMode_Game
}
